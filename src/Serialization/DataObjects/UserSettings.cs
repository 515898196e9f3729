/*
 * Serializable user preferences: bad-tick settings, template shortcuts, custom intraday intervals,
 * dialog and message toggles, image-saving options, and font names and sizes. The constructor sets
 * every default, turning most toggles on and creating empty collections. Properties only store and
 * return values with no checks. Clone is shallow, so the BadTick object and both lists stay shared
 * between a copy and its original.
 */
using System;
using System.Collections.Generic;

namespace JalvaDor.Serialization.DataObjects
{
    [Serializable]
    public class UserSettings : ICloneable, IGeneralConfig
   {
        /// <summary>
        /// Creating the collections here means a new instance never starts with null lists,
        /// although the setters still accept null later.
        /// </summary>
        public UserSettings()
        {
            this.BadTick = new BadTick();

            this.TemplateShortCut = new List<TemplateShortCut>();

            // Dialogs, confirmations, crosshair and instruction messages all default to shown, so
            // a new user sees them until they turn them off.
            ShowDialogStudy = true;

            ShowDialogIndicators = true;
            // Starts empty; the setter and this constructor put no rules on what integers the list
            // may hold.
            CustomIntradayIntervals = new List<int>();
            ShowCorporateEvents = true;
            // The image path starts as an empty string, not null, while the template name and the
            // three font names are left null.
            SaveImagePath = string.Empty;
            // -1 lies outside any zero-based index range, so it cannot be taken for a real file
            // type entry.
            SaveImageFileTypeIndex = -1;
            ShowToolbarLabels = true;
            ShowConfirmExclusion = true;
            // The three font sizes are set to 0, the same as the int default; nothing here limits
            // their range.
            TitlesFontSize = 0;
            LineStudiesFontSize = 0;
            ScaleFontSize = 0;
            ShowCrosshairOnDrawing = true;
            ShowSearchAllNewsInstructionMessage = true;
            ShowRelatedNewsInstructionMessage = true;
        }

        /// <summary>
        /// Always replaced by a fresh instance in the constructor, but Clone does not copy it, so a
        /// clone and its original point to the same object.
        /// </summary>
        private BadTick badTick;
        public BadTick BadTick
        {
            get { return badTick; }
            set { badTick = value; }
        }

        /// <summary>
        /// The list reference is copied by Clone, so adding or removing a shortcut through a clone
        /// changes the original's list as well.
        /// </summary>
        private List<TemplateShortCut> templateShortCut;
        public List<TemplateShortCut> TemplateShortCut
        {
            get { return templateShortCut; }
            set { templateShortCut = value; }
        }

        private string nameTemplateDefault;
        public string NameTemplateDefault
        {
            get { return nameTemplateDefault; }
            set { nameTemplateDefault = value; }
        }

        private bool showDialogStudy;
        public bool ShowDialogStudy
        {
            get { return showDialogStudy; }
            set { showDialogStudy = value; }
        }

        private bool showDialogIndicators;
        public bool ShowDialogIndicators
        {
            get { return showDialogIndicators; }
            set { showDialogIndicators = value; }
        }

        /// <summary>
        /// Like the shortcut list, this list is shared after Clone, so both copies see the same
        /// edits to the intervals.
        /// </summary>
        private List<int> customIntradayIntervals;

        public List<int> CustomIntradayIntervals
        {
            get { return customIntradayIntervals; }
            set { customIntradayIntervals = value; }
        }

        private bool showCorporateEvents;

        public bool ShowCorporateEvents
        {
            get { return showCorporateEvents; }
            set { showCorporateEvents = value; }
        }

        private string saveImagePath;

        public string SaveImagePath
        {
            get { return saveImagePath; }
            set { saveImagePath = value; }
        }

        private int saveImageFileTypeIndex;

        public int SaveImageFileTypeIndex
        {
            get { return saveImageFileTypeIndex; }
            set { saveImageFileTypeIndex = value; }
        }

        private bool showToolbarLabels;

        public bool ShowToolbarLabels
        {
            get { return showToolbarLabels; }
            set { showToolbarLabels = value; }
        }

        private bool showConfirmExclusion;

        public bool ShowConfirmExclusion
        {
            get { return showConfirmExclusion; }
            set { showConfirmExclusion = value; }
        }

        private int scaleFontSize;

        public int ScaleFontSize
        {
            get { return scaleFontSize; }
            set { scaleFontSize = value; }
        }

        private int lineStudiesFontSize;

        public int LineStudiesFontSize
        {
            get { return lineStudiesFontSize; }
            set { lineStudiesFontSize = value; }
        }

        private int titlesFontSize;

        public int TitlesFontSize
        {
            get { return titlesFontSize; }
            set { titlesFontSize = value; }
        }

        private string scaleFont;

        public string ScaleFont
        {
            get { return scaleFont; }
            set { scaleFont = value; }
        }

        private string titleFont;

        public string TitleFont
        {
            get { return titleFont; }
            set { titleFont = value; }
        }

        private string lineStudiesFont;

        public string LineStudiesFont
        {
            get { return lineStudiesFont; }
            set { lineStudiesFont = value; }
        }

        private bool showCrosshairOnDrawing;
        public bool ShowCrosshairOnDrawing
        {
            get { return showCrosshairOnDrawing; }
            set { showCrosshairOnDrawing = value; }
        }

        private bool showSearchAllNewsInstructionMessage;
        public bool ShowSearchAllNewsInstructionMessage
        {
            get { return showSearchAllNewsInstructionMessage; }
            set { showSearchAllNewsInstructionMessage = value; }
        }

        private bool showRelatedNewsInstructionMessage;
        public bool ShowRelatedNewsInstructionMessage
        {
            get { return showRelatedNewsInstructionMessage; }
            set { showRelatedNewsInstructionMessage = value; }
        }

        /// <summary>
        /// Value fields and strings come out independent; for a full copy, the BadTick object and
        /// the two lists would have to be copied separately.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
   }
}
