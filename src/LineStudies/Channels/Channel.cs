/*
 * A channel line study that adds a switchable central line to what it inherits from ChannelBase.
 * The HasCentralLine flag is the shared state: it is copied on duplicate, written and read by
 * serialization and defaults, tied to the drawn shape, and mirrored by a context menu entry whose
 * title changes between show and hide. Picking that entry inverts the flag, and the setter then
 * raises a property change and refreshes the title.
 */
namespace JalvaDor.LineStudies.Channels
{
    using JalvaDor.Controls;
    using JalvaDor.PaintObjects.Channels;
    using System.Windows;
    using System.Windows.Shapes;

    using LineStudyDO = JalvaDor.Serialization.DataObjects.LineStudies.Channel;
    using SerializedLineStudy = JalvaDor.Serialization.DataObjects.LineStudy;

    public class Channel :
        ChannelBase<ChannelShape, LineStudyDO>
    {
        #region Constants

        private const string HasCentralLineProperty = "HasCentralLine";

        #endregion

        #region Fields

        /// <summary>
        /// Created anew each time the context menu is built and null until then, which is why
        /// RefreshMenu checks it before use.
        /// </summary>
        private MenuAction showHideDuplicatedLineMenuAction;

        private bool hasCentralLine;

        #endregion // Fields

        #region Properties

        public bool HasCentralLine
        {
            get
            {
                return this.hasCentralLine;
            }
            set
            {
                // Notification and the menu refresh run on every assignment, even of an unchanged
                // value, so bindings and the title stay in step.
                this.hasCentralLine = value;
                OnPropertyChanged(HasCentralLineProperty);
                OnHasCentralLineChanged();
            }
        }

        #endregion // Properties

        #region Constructors

        public Channel(string key, ChartPanel chartPanel)
            : base(StudyType.Channel, key, chartPanel)
        {
        }

        #endregion // Constructors

        #region Methods

        #region Public methods

        public override LineStudy Duplicate(
            ChartPanel panel,
            LineStudy source)
        {
            // The cast yields null when the base returns anything other than a Channel, and that
            // null is what the method then returns.
            LineStudy duplicated = base.Duplicate(panel, source)
                as Channel;

            if (duplicated != null)
            {
                (duplicated as Channel).HasCentralLine = this.HasCentralLine;
            }

            return duplicated as Channel;
        }

        public override SerializedLineStudy Serialize(SerializedLineStudy serialized)
        {
            LineStudyDO lineStudy = base.Serialize(serialized)
                as LineStudyDO;

            lineStudy.HasCentralLine = this.HasCentralLine;

            return lineStudy;
        }

        public override SerializedLineStudy ApplyDefault()
        {
            var lineStudy = base.ApplyDefault() as LineStudyDO;

            // False when the base default is missing or of another type, so the central line falls
            // back to hidden.
            if (lineStudy is LineStudyDO)
            {
                this.HasCentralLine = lineStudy.HasCentralLine;
            }
            else
            {
                this.HasCentralLine = false;
            }

            return lineStudy;
        }

        public override void Deserialize(SerializedLineStudy source)
        {
            // Base state is restored first; only then is the central-line flag applied.
            base.Deserialize(source);

            var lineStudy = source as LineStudyDO;

            this.HasCentralLine = lineStudy.HasCentralLine;
        }

        #endregion // Public methods

        #region Protected methods

        protected override void ApplySettings(Shape shape)
        {
            base.ApplySettings(shape);

            // Called after the base settings, so the shape also follows this study's central-line
            // and band-height values by matching property names.
            AddBindingSameName(shape, ChannelShape.HasCentralLineProperty);
            AddBindingSameName(shape, ChannelShape.BandHeightProperty);
        }

        protected override void OnContextMenuBuild(System.Collections.Generic.IList<MenuAction> menu)
        {
            this.showHideDuplicatedLineMenuAction = new MenuAction(
                CultureResource.CHANNEL_SHOW_CENTRAL_LINE_MENU,
                new RoutedEventHandler(this.OnChangeAction));

            // Sets the title from the current flag before the entry is added, so a channel already
            // showing its central line offers hide.
            RefreshMenu();

            menu.Add(this.showHideDuplicatedLineMenuAction);
        }

        #endregion // Protected methods

        #region Private methods

        private void RefreshMenu()
        {
            if (this.showHideDuplicatedLineMenuAction != null)
            {
                this.showHideDuplicatedLineMenuAction.Title =
                    this.HasCentralLine ?
                        CultureResource.CHANNEL_HIDE_CENTRAL_LINE_MENU :
                        CultureResource.CHANNEL_SHOW_CENTRAL_LINE_MENU;
            }
        }

        #endregion // Private methods

        #endregion // Methods

        #region Event handling

        private void OnHasCentralLineChanged()
        {
            RefreshMenu();
        }

        private void OnChangeAction(object sender, RoutedEventArgs e)
        {
            // Goes through the property rather than the field, so notification and the menu title
            // update as well.
            this.HasCentralLine = !this.HasCentralLine;
        }

        #endregion // Event handling
    }
}
