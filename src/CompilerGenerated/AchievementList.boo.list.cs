using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using CompilerGenerated;

namespace CompilerGenerated
{
    /// <summary>
    /// Lets a Boo HashComparer sort a list of plain objects as a Comparison&lt;object&gt;.
    /// </summary>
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
            HashComparer a = comparer;
            object b = x;
            // Elements that are not Hash are coerced. Coerce fails if a value cannot become a
            // Hash.
            if (!(x is Boo.Lang.Hash))
            {
                b = RuntimeServices.Coerce(b, typeof (Boo.Lang.Hash));
            }

            Boo.Lang.Hash c = (Boo.Lang.Hash) b;
            object d = y;
            if (!(y is Boo.Lang.Hash))
            {
                d = RuntimeServices.Coerce(d, typeof (Boo.Lang.Hash));
            }

            // The comparer's result is cast to int. The sign gives the order, as Comparison
            // requires.
            return (int) a.Invoke(c, (Boo.Lang.Hash) d);
        }

        public static Comparison<object> Adapt(HashComparer from)
        {
            return new Comparison<object>(new HashComparerAdapter(from).Invoke);
        }
    }
}
