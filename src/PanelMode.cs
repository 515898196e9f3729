/*
 * Panel interaction states: normal, may zoom, and zooming.
 */
namespace JalvaDor {
    public enum PanelMode {
        Normal,
        MightZoom,
        Zooming
    }
}
