using System;

namespace JalvaTor.Carnet.Forms.events
{
    /// <summary>A new font size for the goods rows of the editor.</summary>
    public class MacroStringFontChangeEventArgs : EventArgs
    {
        public MacroStringFontChangeEventArgs(float newFontSize, string name)
        {
            NewFontSize = newFontSize;
            Name = name;
        }

        public float NewFontSize { get; private set; }

        /// <summary>The field the size is for; empty for every field of the row.</summary>
        public string Name { get; private set; }
    }
}
