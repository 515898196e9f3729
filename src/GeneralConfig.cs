/*
 * Keeps general display settings in one shared instance that is created on first use: image-saving
 * choices, toolbar and confirmation flags, font names and sizes for scales, titles and line
 * studies, and crosshair and news-message flags. Setting a property only stores the value and
 * raises nothing, so code that edits settings must call UpdateChanges to notify Changed
 * subscribers. Clone and Equals cover the same subset of settings, so a copy can be edited and
 * compared against the shared instance. Default holds constant fallback values and font-size
 * bounds.
 */
using System;
using System.Windows;

namespace JalvaDor
{
    public class GeneralConfig: ICloneable, IEquatable<GeneralConfig>, IGeneralConfig
    {
        /// <summary>
        /// Backing field for Instance, filled on the first read of that property.
        /// </summary>
        private static GeneralConfig _instance;
        private int _saveImageFileTypeIndex;
        private string _saveImagePath;
        private bool _showToolbarLabels = true;
        private bool _showConfirmExclusion = true;
        private bool _isLoaded;
        private int _scaleFontSize;
        private int _titlesFontSize;
        private int _lineStudiesFontSize;
        private string _scaleFont;
        private string _titleFont;
        private string _lineStudiesFont;
        private bool _showCrosshairOnDrawing;
        private bool _showSearchAllNewsInstructionMessage;
        private bool _showRelatedNewsInstructionMessage;

        /// <summary>
        /// Each caller gets the same object; because the constructor is private, only this property
        /// and Clone create instances.
        /// </summary>
        public static GeneralConfig Instance
        {
            get { return _instance ?? (_instance = new GeneralConfig()); }
        }
        
        public int SaveImageFileTypeIndex
        {
            get { return _saveImageFileTypeIndex; }
            set { _saveImageFileTypeIndex = value; }
        }

        public string SaveImagePath
        {
            get { return _saveImagePath; }
            set { _saveImagePath = value; }
        }

        public bool ShowToolbarLabels
        {
            get { return _showToolbarLabels;}
            set
            {
                // The comparison only skips a redundant write; no event is raised either way.
                if(_showToolbarLabels!=value)
                {
                    _showToolbarLabels = value;
                }
            }
        }

        public bool ShowConfirmExclusion
        {
            get { return _showConfirmExclusion;}
            set
            {
                if(_showConfirmExclusion !=value)
                {
                    _showConfirmExclusion = value;
                }
            }
        }

        public bool IsLoaded
        {
            get { return _isLoaded; }
            set { _isLoaded = value; }
        }

        public int ScaleFontSize
        {
            get { return _scaleFontSize; }
            set { _scaleFontSize = value; }
        }

        public int TitlesFontSize
        {
            get { return _titlesFontSize; }
            set { _titlesFontSize = value; }
        }

        public int LineStudiesFontSize
        {
            get { return _lineStudiesFontSize; }
            set { _lineStudiesFontSize = value; }
        }

        public string ScaleFont
        {
            get { return _scaleFont; }
            set { _scaleFont = value; }
        }

        public string TitleFont
        {
            get { return _titleFont; }
            set { _titleFont = value; }
        }

        public string LineStudiesFont
        {
            get { return _lineStudiesFont; }
            set { _lineStudiesFont = value; }
        }

        public bool ShowCrosshairOnDrawing
        {
            get { return _showCrosshairOnDrawing; }
            set { _showCrosshairOnDrawing = value; }
        }

        public bool ShowSearchAllNewsInstructionMessage
        {
            get { return _showSearchAllNewsInstructionMessage; }
            set { _showSearchAllNewsInstructionMessage = value; }
        }

        public bool ShowRelatedNewsInstructionMessage
        {
            get { return _showRelatedNewsInstructionMessage; }
            set { _showRelatedNewsInstructionMessage = value; }
        }

        /// <summary>
        /// Not raised by any setter here, only by UpdateChanges.
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// Leaves the three font names null and ShowCrosshairOnDrawing false. The font sizes start
        /// at 0 rather than the values in Default. SaveImageFileTypeIndex starts at -1.
        /// </summary>
        private GeneralConfig()
        {
            SaveImageFileTypeIndex = -1;
            SaveImagePath = string.Empty;
            ShowToolbarLabels = true;
            ShowConfirmExclusion = true;
            IsLoaded = false;
            ScaleFontSize = 0;
            TitlesFontSize = 0;
            LineStudiesFontSize = 0;
            ShowSearchAllNewsInstructionMessage = true;
            ShowRelatedNewsInstructionMessage = true;
        }

        public void UpdateChanges()
        {
            // Copying the delegate to a local means a subscriber removed between the null check
            // and the call cannot make the call fail.
            var handler = Changed;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Copies font sizes, font names and display flags. SaveImageFileTypeIndex, SaveImagePath
        /// and IsLoaded are not copied, so the clone keeps the constructor's -1, empty string and
        /// false for them.
        /// </summary>
        public object Clone()
        {
            var ret = new GeneralConfig
                          {
                              ScaleFontSize = ScaleFontSize,
                              TitlesFontSize = TitlesFontSize,
                              LineStudiesFontSize = LineStudiesFontSize,
                              ShowToolbarLabels = ShowToolbarLabels,
                              ShowConfirmExclusion = ShowConfirmExclusion,
                              ScaleFont = ScaleFont,
                              TitleFont = TitleFont,
                              LineStudiesFont = LineStudiesFont,
                              ShowCrosshairOnDrawing = ShowCrosshairOnDrawing,
                              ShowSearchAllNewsInstructionMessage = ShowSearchAllNewsInstructionMessage,
                              ShowRelatedNewsInstructionMessage = ShowRelatedNewsInstructionMessage,
                          };
            return ret;
        }

        /// <summary>
        /// Compares the same eleven settings that Clone copies, stopping at the first difference,
        /// so a fresh clone always equals its source. SaveImageFileTypeIndex, SaveImagePath and
        /// IsLoaded are ignored. other is dereferenced directly, so it must not be null. Font names
        /// use string equality, so two null names count as equal.
        /// </summary>
        public bool Equals(GeneralConfig other)
        {
            if (ScaleFontSize != other.ScaleFontSize)
                return false;
            if (TitlesFontSize != other.TitlesFontSize)
                return false;
            if (LineStudiesFontSize != other.LineStudiesFontSize)
                return false;
            if (ShowToolbarLabels != other.ShowToolbarLabels)
                return false;
            if (ShowConfirmExclusion != other.ShowConfirmExclusion)
                return false;
            if (ScaleFont != other.ScaleFont)
                return false;
            if (TitleFont != other.TitleFont)
                return false;
            if (LineStudiesFont != other.LineStudiesFont)
                return false;
            if (ShowCrosshairOnDrawing != other.ShowCrosshairOnDrawing)
                return false;
            if (ShowSearchAllNewsInstructionMessage != other.ShowSearchAllNewsInstructionMessage)
                return false;
            return ShowRelatedNewsInstructionMessage == other.ShowRelatedNewsInstructionMessage;
        }

        /// <summary>
        /// Constants only, never instantiated here. Its names mirror the settings except
        /// ScalesFontSize, which corresponds to ScaleFontSize.
        /// </summary>
        public class Default
        {
            /// <summary>
            /// Together with MinFontSize, this gives an inclusive size range of 8 to 20; the three
            /// default sizes 9, 12 and 10 all fall inside it.
            /// </summary>
            public const int MaxFontSize = 20;
            public const int MinFontSize = 8;
            public const int ScalesFontSize = 9;
            public const int TitlesFontSize = 12;
            public const int LineStudiesFontSize = 10;
            
            public const string ScaleFont = "Verdana";
            public const string TitleFont = "Arial";
            public const string LineStudiesFont = "Verdana";
            public const bool ShowCrosshairOnDrawing = true;
            public const bool ShowToolbarLabels = true;
            /// <summary>
            /// Differs from the constructor, which starts ShowConfirmExclusion as true.
            /// </summary>
            public const bool ShowConfirmExclusion = false;
            public const bool ShowSearchAllNewsInstructionMessage = true;
            public const bool ShowRelatedNewsInstructionMessage = true;
        }
    }
}
