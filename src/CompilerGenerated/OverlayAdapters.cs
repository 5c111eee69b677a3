namespace CompilerGenerated
{
	/// <summary>
	/// Coerces the untyped overlay handed to an ObjectCallback to T before calling the typed callback,
	/// the shape of PuzzleStoryOverlayAdapter; the named adapters below hand on to it.
	/// </summary>
	[System.Serializable]
	internal sealed class TypedOverlayAdapter<T>
	{
		protected System.Action<T> Target;

		public TypedOverlayAdapter(System.Action<T> from)
		{
			Target = from;
		}

		public void Invoke(object arg0)
		{
			object overlay = arg0;
			if (!(arg0 is T))
			{
				overlay = Boo.Lang.Runtime.RuntimeServices.Coerce(overlay, typeof(T));
			}
			Target.Invoke((T)overlay);
		}

		public static ObjectCallback Adapt(System.Action<T> from)
		{
			return new ObjectCallback(new TypedOverlayAdapter<T>(from).Invoke);
		}
	}

	internal static class CongratulationsOverlayAdapter
	{
		public static ObjectCallback Adapt(CongratulationsCallback from) { return TypedOverlayAdapter<global::PuzzleCongratulationsOverlay>.Adapt(o => from(o)); }
	}

	internal static class DailyRewardOverlayAdapter
	{
		public static ObjectCallback Adapt(DailyRewardCallback from) { return TypedOverlayAdapter<global::PuzzleDailyRewardOverlay>.Adapt(o => from(o)); }
	}

	internal static class DetailOverlayAdapter
	{
		public static ObjectCallback Adapt(DetailOverlayCallback from) { return TypedOverlayAdapter<global::PuzzleUnitDetailOverlay>.Adapt(o => from(o)); }
	}

	internal static class NewUnitOverlayAdapter
	{
		public static ObjectCallback Adapt(NewUnitCallback from) { return TypedOverlayAdapter<global::PuzzleNewUnitOverlay>.Adapt(o => from(o)); }
	}

	internal static class NewWeaponOverlayAdapter
	{
		public static ObjectCallback Adapt(NewWeaponCallback from) { return TypedOverlayAdapter<global::PuzzleNewWeaponOverlay>.Adapt(o => from(o)); }
	}

	internal static class RewardOverlayAdapter
	{
		public static ObjectCallback Adapt(RewardCallback from) { return TypedOverlayAdapter<global::PuzzleRewardOverlay>.Adapt(o => from(o)); }
	}

	internal static class StageSelectOverlayAdapter
	{
		public static ObjectCallback Adapt(OverlaySelector from) { return TypedOverlayAdapter<global::StageSelectOverlay>.Adapt(o => from(o)); }
	}

	/// <summary>
	/// Runs a tween factory as a plain callback; the tween it returns plays on its own.
	/// </summary>
	internal static class DelegateAdapter
	{
		public static VoidCallback Adapt(TweenFactory from) { return () => from(); }
	}

	/// <summary>
	/// A Hash -> value selector handed to Builtins.map as a callable.
	/// </summary>
	[System.Serializable]
	internal sealed class ProductIdSelector : Boo.Lang.ICallable
	{
		protected System.Func<Boo.Lang.Hash, object> Target;

		public ProductIdSelector(System.Func<Boo.Lang.Hash, object> from)
		{
			Target = from;
		}

		public object Call(object[] args)
		{
			return Target((Boo.Lang.Hash)Boo.Lang.Runtime.RuntimeServices.Coerce(args[0], typeof(Boo.Lang.Hash)));
		}
	}
}
