// Stands in for the Boo runtime's ICallable.
namespace Boo.Lang
{
	public interface ICallable
	{
		object Call(object[] args);
	}
}
