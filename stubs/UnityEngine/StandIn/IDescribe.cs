// Stand-in engine part: a component that wants to show something in the hierarchy print (Engine.Dump) implements this.
namespace UnityEngine.StandIn
{
	public interface IDescribe
	{
		string Describe();
	}
}
