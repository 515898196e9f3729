/*
 * Defines the event data raised while a line study is being edited: it carries the study being
 * edited and a settable Handled flag for handlers.
 */
#region Using

using System;
using JalvaDor.PaintObjects;

#endregion Using

namespace JalvaDor
{
    public class LineStudyEditingEventArgs : EventArgs
    {
        private readonly IContextAbleLineStudy contextAbleLineStudy;

        public LineStudyEditingEventArgs(IContextAbleLineStudy contextAbleLineStudy)
        {
            this.contextAbleLineStudy = contextAbleLineStudy;
        }

        public IContextAbleLineStudy ContextAbleLineStudy { get { return contextAbleLineStudy; } }

        /// <summary>
        /// Defaults to false; handlers set it.
        /// </summary>
        public bool Handled { get; set; }
    }
}
