/*
 * Turns a HashComparer into a Comparison<object>, so a collection of untyped items can be sorted
 * with it. Each call brings both arguments to Boo.Lang.Hash and forwards them in the same order.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using CompilerGenerated;

namespace CompilerGenerated
{
    [Serializable]
    internal sealed class HashComparerAdapter
    {
        protected HashComparer comparer;

        public HashComparerAdapter(HashComparer from)
        {
            comparer = from;
        }

        public int Invoke(object x, object y)
        {
            object first = x;
            // A value that is already a Hash skips the runtime coercion. Any other value goes
            // through RuntimeServices.Coerce before the cast.
            if (!(x is Boo.Lang.Hash))
            {
                first = RuntimeServices.Coerce(first, typeof (Boo.Lang.Hash));
            }

            Boo.Lang.Hash firstHash = (Boo.Lang.Hash) first;
            object second = y;
            if (!(y is Boo.Lang.Hash))
            {
                second = RuntimeServices.Coerce(second, typeof (Boo.Lang.Hash));
            }

            // The sign of the comparer's result gives the order, as Comparison requires.
            return comparer.Invoke(firstHash, (Boo.Lang.Hash) second);
        }

        public static Comparison<object> Adapt(HashComparer from)
        {
            return new Comparison<object>(new HashComparerAdapter(from).Invoke);
        }
    }
}
