/*
 * Each adapter lets a handler of one delegate type be used where another delegate type is
 * expected. Adapt wraps the handler in a new adapter instance and returns a delegate bound to that
 * instance's Invoke, which passes the arguments on to the wrapped handler.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using Utils;
namespace CompilerGenerated
{
		[Serializable]
		sealed class TouchPlainAdapter
		{
			public TouchPlainAdapter(TouchEventHandler from)
			{
			 	target = from;
			}
			protected TouchEventHandler target;
			/// <summary>
			/// Passes the touch on unchanged and casts the plain argument to BaconTexture before
			/// calling the wrapped handler.
			/// </summary>
			public void Invoke(global::BaconTouch arg0, global::BaconPlain arg1)
			{
			 	target(arg0, (global::BaconTexture)arg1);
			}

			public static CompilerGenerated.TouchPlainHandler Adapt(TouchEventHandler @from)
			{
			 	return new TouchPlainHandler( new TouchPlainAdapter(from).Invoke);
			}
		}
		[Serializable]
		sealed class IntAdapter
		{
			public IntAdapter(IntActionHandler from)
			{
			 	target = from;
			}
			protected IntActionHandler target;
			public void Invoke(int arg0)
			{
			 	target(arg0);
			}

			public static CompilerGenerated.IntHandler Adapt(IntActionHandler @from)
			{
			 	return new IntHandler( new IntAdapter(from).Invoke);
			}
		}
		[Serializable]
		sealed class IntToObjectAdapter
		{
			public IntToObjectAdapter(ObjectCallback from)
			{
			 	target = from;
			}
			protected ObjectCallback target;
			public void Invoke(int arg0)
			{
			 	target(arg0);
			}

			/// <summary>
			/// Same pattern with an ObjectCallback as the target, so Invoke hands the integer
			/// straight to it.
			/// </summary>
			public static CompilerGenerated.IntHandler Adapt(ObjectCallback @from)
			{
			 	return new IntHandler( new IntToObjectAdapter(from).Invoke);
			}
		}
}
