/*
 * Groups user-facing chart settings as read-write properties: font names and sizes for titles,
 * scales and line studies, the image-saving path and file-type index, and toggles for toolbar
 * labels, crosshair and several confirmation or instruction messages.
 */
namespace JalvaDor
{
    public interface IGeneralConfig
    {
        int LineStudiesFontSize { get; set; }

        int SaveImageFileTypeIndex { get; set; }

        string SaveImagePath { get; set; }

        int ScaleFontSize { get; set; }

        bool ShowConfirmExclusion { get; set; }

        bool ShowToolbarLabels { get; set; }

        int TitlesFontSize { get; set; }

        string TitleFont { get; set; }

        string LineStudiesFont { get; set; }

        string ScaleFont { get; set; }

        bool ShowCrosshairOnDrawing { get; set; }

        bool ShowSearchAllNewsInstructionMessage { get; set; }

        bool ShowRelatedNewsInstructionMessage { get; set; }
    }
}
