/*
 * Bundles a Canvas with two Point offsets, one of them labelled as a screen offset.
 */
using System.Windows.Controls;
using System.Windows;
namespace JalvaDor
{
    public class CandlesSnapShot
    {
        public Canvas Snapshot { get; set; }
        public Point Offset { get; set; }
        public Point ScreenOffset { get; set; }
    }
}
