/*
 * Lets a parameterless VoidCallback serve as a CellClickHandler: Adapt wraps the callback in an
 * instance whose Invoke ignores the clicked cell and just calls it.
 */
using System;

namespace CompilerGenerated
{
    [Serializable]
    internal sealed class CellClickHandlerAdapter
    {
        protected VoidCallback handler;

        public CellClickHandlerAdapter(VoidCallback from)
        {
            handler = from;
        }

        public void Invoke(global::OverlayLabeledButtonCell arg0)
        {
            handler.Invoke();
        }

        public static CellClickHandler Adapt(VoidCallback from)
        {
            return new CellClickHandler(new CellClickHandlerAdapter(from).Invoke);
        }
    }
}
