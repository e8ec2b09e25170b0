/*
 * A disposable token that, on Dispose, sets the writer's Indent back to the depth stored at
 * creation, as returned by IncrementDepth.
 */
using System;

namespace Meldanor.Utility.IO
{
    public readonly struct IndentedTextWriterDepthIncrement : IDisposable
    {
        [CLSCompliant(false)]
        public IndentedTextWriterDepthIncrement(IIndentedTextWriter writer, uint restoreDepth)
        {
            Writer = writer;
            RestoreDepth = restoreDepth;
        }

        [CLSCompliant(false)]
        public IIndentedTextWriter Writer { get; }

        [CLSCompliant(false)]
        public uint RestoreDepth { get; }

        public void Dispose()
        {
            // Restores the stored absolute depth rather than subtracting one.
            Writer.Indent = RestoreDepth;
        }
    }
}
