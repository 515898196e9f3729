/*
 * Implements a symbol picker: a fixed grid of 250 cells on a canvas that shows the glyphs of one
 * font at a time. Normal mode shows a short built-in list for one fixed font; advanced mode shows
 * the mapped characters of a font chosen in a combo box. Per-font symbol lists are built lazily
 * into static caches shared by every instance. Building the grid and loading a mode both wait for
 * Loaded. A click or arrow key sets SelectedItem or SelectedIndex, which writes SelectedText; its
 * change callback raises the bubbling Selected event and enlarges the matching cell, since loading
 * puts symbol i into cell i.
 */
namespace JalvaDor
{
    #region Using Directives
    using System;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Collections.Generic;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Runtime.ExceptionServices;
    using System.Security;
    using System.Windows;
    using JalvaDor.Framework;
    using System.Linq;
    using System.Windows.Threading;
    using System.Windows.Media.Effects;
    using JalvaDor.PaintObjects;
    using JalvaDor.Framework.Converter;
    using JalvaDor.Commands;

    #endregion

    public partial class SymbolPalette : UserControl
    {
        #region Variables
        /// <summary>
        /// Lazily filled by ListFontSymbol and static, so all palettes share one font list.
        /// </summary>
        private static List<FontFamily> _listFontSymbol;

        /// <summary>
        /// Maps a font's Source to its symbol strings for advanced mode; filled once for every font
        /// in ListFontSymbol on first access.
        /// </summary>
        private static Dictionary<string, List<string>> _dictAvancedSymbols;
        /// <summary>
        /// Bubbling routed event raised with one removed and one added symbol whenever SelectedText
        /// changes while the control is loaded.
        /// </summary>
        public static readonly RoutedEvent SelectedEvent = EventManager.RegisterRoutedEvent("Selected", RoutingStrategy.Bubble, typeof(SelectionChangedEventHandler), typeof(SymbolPalette));
        /// <summary>
        /// Holds exactly one entry, whose key is also used as the normal-mode font.
        /// </summary>
        private static Dictionary<string, List<string>> _dictNormalSymbols;

        /// <summary>
        /// Identifies the SelectedText dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedTextProperty = DependencyProperty.Register(
            "SelectedText",
            typeof(string),
            typeof(SymbolPalette),
            new FrameworkPropertyMetadata(
                "",
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                new PropertyChangedCallback(OnSelectedTextChanged)));

        /// <summary>
        /// Identifies the SelectedFont dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectedFontProperty = DependencyProperty.Register(
            "SelectedFont",            typeof(FontFamily),            typeof(SymbolPalette),
            new FrameworkPropertyMetadata(
                new FontFamily("Webdings"),
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
            );

        #endregion

        #region Properties

        public static List<FontFamily> ListFontSymbol
        {
            get
            {
                // Created on first access and kept for the life of the process.
                if (_listFontSymbol == null)
                    _listFontSymbol = new SymbolFontFamilyCollection();

                return _listFontSymbol;
            }
        }

        public static Dictionary<string, List<string>> DictAvancedSymbols
        {
            get
            {
                if (_dictAvancedSymbols != null) return _dictAvancedSymbols;

                // Capacity is the font count, since each font gets exactly one entry.
                _dictAvancedSymbols = new Dictionary<string, List<string>>(ListFontSymbol.Count);

                List<string> listSymbols = null;

                foreach (var item in ListFontSymbol)
                {
                    listSymbols = ListSymbolsByFontFamily(item);
                    _dictAvancedSymbols.Add(item.Source, listSymbols);
                }

                return _dictAvancedSymbols;
            }
        }

        public static Dictionary<string, List<string>> DictNormalSymbols
        {
            get
            {
                if (_dictNormalSymbols != null) return _dictNormalSymbols;

                // Capacity 1 because normal mode supports a single font only.
                _dictNormalSymbols = new Dictionary<string, List<string>>(1);

                FontFamily fontFwdPrev = new FontFamily("Wingdings 3");

                object listSymbols = new List<string>();

                (listSymbols as List<string>).Add(((char)140).ToString());
                (listSymbols as List<string>).Add(((char)141).ToString());

                (listSymbols as List<string>).Add(((char)142).ToString());
                (listSymbols as List<string>).Add(((char)143).ToString());

                (listSymbols as List<string>).Add(((char)144).ToString());
                (listSymbols as List<string>).Add(((char)145).ToString());

                (listSymbols as List<string>).Add(((char)146).ToString());

                // Keyed by Source so lookups with SelectedFont.Source match this entry.
                _dictNormalSymbols.Add(fontFwdPrev.Source, listSymbols as List<string>);

                return _dictNormalSymbols;
            }
        }

        /// <summary>
        /// Out-of-range values and hidden cells are ignored, which also stops the arrow keys at
        /// both ends of the shown symbols.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return _currentIndex;
            }
            set
            {
                if (value < 0 || value >= canvas.Children.Count)
                    return;

                if (canvas.Children[value].Visibility != Visibility.Visible)
                    return;

                _currentIndex = value;
                _currentSymbolView = canvas.Children[value] as SymbolView;
                UpdateSelectedItem(_currentSymbolView);
            }
        }

        public SymbolView SelectedItem
        {
            get
            {
                return _currentSymbolView;
            }
            set
            {
                _currentSymbolView = value;
                // IndexOf yields -1 for null or a view not on the canvas, which leaves the arrow
                // keys inactive until a new selection.
                _currentIndex = canvas.Children.IndexOf(value);
                UpdateSelectedItem(value);
            }
        }

        /// <summary>
        /// Gets or sets the SelectedText of the palette.
        /// </summary>
        public string SelectedText
        {
            get
            {
                return (string)GetValue(SelectedTextProperty);
            }
            set
            {
                SetValue(SelectedTextProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the SelectedFont of the palette.
        /// </summary>
        public System.Windows.Media.FontFamily SelectedFont
        {
            get
            {
                return (System.Windows.Media.FontFamily)GetValue(SelectedFontProperty);
            }
            set
            {
                SetValue(SelectedFontProperty, value);
            }
        }
        #endregion //properties

        #region Events

        /// <summary>
        /// Exposes the routed SelectedEvent as a CLR event, so handlers on ancestors receive it as
        /// well.
        /// </summary>
        public event SelectionChangedEventHandler SelectionChanged
        {
            add { AddHandler(SelectedEvent, value); }
            remove { RemoveHandler(SelectedEvent, value); }
        }

        #endregion

        /// <summary>
        /// Reused for every raised event: cleared and refilled with a single item each time.
        /// </summary>
        private readonly List<string> _symbolsRemoved = new List<string>();
        private readonly List<string> _symbolsAdded = new List<string>();
        /// <summary>
        /// Shared by whichever cell has focus; a factor of 1.4 turns a 30-unit cell into one about
        /// 42 units wide.
        /// </summary>
        private readonly ScaleTransform _scaleTransform = new ScaleTransform(1.4, 1.4);
        /// <summary>
        /// -1 means no selection; OnPreviewKeyDown ignores arrow keys in that state.
        /// </summary>
        private int _currentIndex = -1;
        private SymbolView _currentSymbolView;

        public SymbolPalette()
        {
            this.InitializeComponent();
            // The grid and the mode load need the template parts and ActualHeight, so they run on
            // Loaded rather than here.
            this.Loaded += InitializeSymbolPalette;
        }

        public void SetSymbolFocus(bool setfocus, int index)
        {
            // -1 is what IndexOf returns for a symbol missing from the list, so a missing symbol
            // is simply not highlighted.
            if(index == -1)
                return;

            SymbolView canvasItem = canvas.Children[index] as SymbolView;

            if (canvasItem == null)
                return;

            switch (setfocus)
            {
                case true:
                    // Z-index 150 puts the enlarged cell above its neighbours, which stay at 0, so
                    // its overlap is drawn on top.
                    canvasItem.RenderTransform = _scaleTransform;
                    Panel.SetZIndex(canvasItem, 150);
                    break;
                case false:
                    canvasItem.RenderTransform = null;
                    Panel.SetZIndex(canvasItem, 0);
                    break;
            }
        }

        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            // With no selection (-1) the keys do nothing; once something is selected, the
            // SelectedIndex setter rejects moves that leave the shown cells.
            if (SelectedIndex < 0 || SelectedIndex >= canvas.Children.Count)
                return;

            switch (e.Key)
            {
                case Key.Right:
                    SelectedIndex += 1;
                    break;
                case Key.Left:
                    SelectedIndex -= 1;
                    break;
            }

            base.OnKeyDown(e);
        }

        protected void OnSelectionChanged(string symbolRemoved, string symbolAdded)
        {
            if (!this.IsLoaded)
                return;

            // Values are already normalized, so a change between null and whitespace compares
            // equal and raises nothing.
            if (symbolRemoved == symbolAdded)
                return;

            _symbolsRemoved.Clear();
            _symbolsRemoved.Add(symbolRemoved);

            _symbolsAdded.Clear();
            _symbolsAdded.Add(symbolAdded);

            SelectionChangedEventArgs selection =
                new SelectionChangedEventArgs(SelectedEvent,
                    _symbolsRemoved,
                    _symbolsAdded);

            base.RaiseEvent(selection);
        }

        /// <summary>
        /// Normalizes null or whitespace to empty, raises the event, then moves the focused cell.
        /// Both steps are skipped or deferred before Loaded.
        /// </summary>
        protected static void OnSelectedTextChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            UserControl sender = obj as SymbolPalette;

            var symbolRemoved = args.OldValue as string;
            var symbolAdded = args.NewValue as string;

            if (string.IsNullOrWhiteSpace(symbolRemoved))
                symbolRemoved = string.Empty;

            if (string.IsNullOrWhiteSpace(symbolAdded))
                symbolAdded = string.Empty;
            
            (obj as SymbolPalette).OnSelectionChanged(symbolRemoved, symbolAdded);

            (sender as SymbolPalette).OnSelectedSymbolChanged(symbolRemoved, symbolAdded);
        }

        private void SelectedSymbolLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes first, so the deferred update runs once per deferral, even when several
            // changes queued it.
            Loaded -= SelectedSymbolLoaded;
            // Passes the current text as both old and new, because the real old value no longer
            // matters once loaded.
            this.OnSelectedSymbolChanged(SelectedText, SelectedText);
        }

        private void OnSelectedSymbolChanged(string symbolRemoved, string symbolAdded)
        {
            if (!this.IsLoaded)
            {
                // Defers until the control is loaded, when the cells and mode controls are in
                // place.
                this.Loaded += this.SelectedSymbolLoaded;
                return;
            }

            string fontFamilySource = SelectedFont.Source;

            int indexRemoved = -1, indexAdded = -1;

            // Normal mode is tried only when the selected font is the single normal-mode font and
            // the symbol is in its list; a hit switches to normal mode and returns.
            if (DictNormalSymbols.Keys.ElementAt(0) == fontFamilySource)
            {
                indexAdded = DictNormalSymbols[fontFamilySource].IndexOf(symbolAdded);

                if (indexAdded != -1)
                {
                    chkAdvancedMode.IsChecked = false;
                    LoadSymbolModeNormal(false);
                    SetSymbolFocus(true, indexAdded);
                }
            }

            if (indexAdded != -1)
                return;

            // Anything not found in normal mode falls through to advanced mode, which is switched
            // on only if it is not already active.
            var isChecked = chkAdvancedMode.IsChecked;

            if (isChecked.GetValueOrDefault() != true)
            {
                chkAdvancedMode.IsChecked = true;
                LoadSymbolModeAdvanced(false);
            }

            // Both indices refer to the selected font's advanced list and, through
            // LoadSymbolViewByList, to canvas children; the old cell shrinks and the new one
            // grows.
            indexRemoved = DictAvancedSymbols[fontFamilySource].IndexOf(symbolRemoved);
            indexAdded = DictAvancedSymbols[fontFamilySource].IndexOf(symbolAdded);

            SetSymbolFocus(false, indexRemoved);
            SetSymbolFocus(true, indexAdded);
        }

        private void UpdateSelectedItem(SymbolView currentSymbol)
        {
            if (currentSymbol == null)
                return;

            SelectedText = currentSymbol.Text;
        }

        private void InitializeSymbolPalette(object sender, RoutedEventArgs e)
        {
            // Cells must exist before LoadSymbolMode fills them, and the combo box needs its items
            // before advanced mode selects one.
            CreateListSymbolView();
            cboFontFamily.ItemsSource = ListFontSymbol;

            LoadSymbolMode();

            // Removing the handler keeps the grid from being rebuilt if Loaded fires again.
            Loaded -= InitializeSymbolPalette;
        }

        private static List<string> ListSymbolsByFontFamily(FontFamily font)
        {
            GlyphTypeface glyphTypeface = null;
            object glypMap = null;

            object listSymbols = new List<string>();
            object unicodeSymbol = string.Empty;

            // Symbols from every typeface of the family are appended to one list, so several
            // typefaces can contribute the same character more than once.
            foreach (var item in font.GetTypefaces())
            {
                if (item.TryGetGlyphTypeface(out glyphTypeface) && glyphTypeface != null)
                {
                    glypMap = glyphTypeface.CharacterToGlyphMap;

                    int countMap = 0;

                    // Reads at most the first 250 map keys, one per grid cell. ElementAt throws
                    // past the end of a shorter map, and Convert.ToChar throws for code points
                    // above 0xFFFF. Each throw is logged and the loop moves on.
                    do
                    {
                        try
                        {
                            var unicodeChar = Convert.ToChar((glypMap as IDictionary<int, ushort>).Keys.ElementAt(countMap));

                            unicodeSymbol = unicodeChar.ToString();

                            // Whitespace characters are dropped, so the list can be shorter than
                            // the number of keys read.
                            if (!string.IsNullOrWhiteSpace(unicodeSymbol as string))
                                (listSymbols as List<string>).Add(unicodeSymbol as string);

                        }
                        catch (Exception e)
                        {
                            Logger.WriteEntry(e, null);
                        }

                        countMap++;
                    }
                    while (countMap < 250);
                }
            }

            return listSymbols as List<string>;
        }

        /// <summary>
        /// The check box state decides the mode; passing true lets each mode pick its own default
        /// font.
        /// </summary>
        private void IsAdvancedModeChecked(object sender, RoutedEventArgs e)
        {
            if (chkAdvancedMode.IsChecked.GetValueOrDefault())
                LoadSymbolModeAdvanced(true);

            else
                LoadSymbolModeNormal(true);

            ((FrameworkElement)sender).Tag = ListenerType.Disabled;
        }

        private void LoadSymbolMode()
        {
            // Uses the current text as both values so the mode that contains that symbol is chosen
            // and its cell highlighted.
            OnSelectedSymbolChanged(SelectedText, SelectedText);
        }

        private void LoadSymbolModeNormal(bool firstLoadFontFamily = true)
        {
            cboFontFamily.Visibility = Visibility.Hidden;
            // Height 0 as well as Hidden, so the combo box gives up its layout space.
            cboFontFamily.Height = 0;

            canvas.SetValue(MarginProperty, new Thickness(10, 14, 10, 0));

            // Advanced mode subtracts 45 instead: the extra 25 matches the combo box height.
            scroll.Height = (this.ActualHeight - 20);
            scroll.SetValue(MarginProperty, new Thickness(0, -2, 0 ,0));

            scroll.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;

            // With false the font is always reset to the normal key. With true the current font is
            // kept only if it is that key.
            if (!firstLoadFontFamily || SelectedFont == null || !DictNormalSymbols.ContainsKey(SelectedFont.Source))
                this.SelectedFont = new FontFamily(DictNormalSymbols.Keys.ElementAt(0));

            // Hides and resets every cell first, so cells beyond the short list stay hidden.
            ListSymbolVisible(false);

            LoadSymbolViewByList(DictNormalSymbols[SelectedFont.Source], SelectedFont);
        }

        private void LoadSymbolModeAdvanced(bool firstLoadFontFamily = true)
        {
            cboFontFamily.Visibility = Visibility.Visible;
            cboFontFamily.Height = 25;

            canvas.SetValue(MarginProperty, new Thickness(6, 8, 0, 0));

            scroll.Height = (this.ActualHeight - 45);
            scroll.SetValue(MarginProperty, new Thickness(0));

            if (firstLoadFontFamily)
            {
                // Going through -1 makes the combo box raise SelectionChanged even when index 0
                // was already selected.
                cboFontFamily.SelectedIndex = -1;
                cboFontFamily.SelectedIndex = 0;
            }

            var fontFamily = this.SelectedFont;

            // Clearing and reassigning forces a SelectionChanged for the current font; the null
            // step reaches OnFontFamilySelectionChanged, which returns early.
            cboFontFamily.SelectedItem = null;
            cboFontFamily.SelectedItem = fontFamily;

            scroll.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
        }

        private void OnFontFamilySelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.SelectedFont = (cboFontFamily.SelectedItem as FontFamily);

            List<string> lstSymbols;

            // A null item, from clearing the selection, leaves the grid untouched.
            if (this.SelectedFont != null)
            {
                lstSymbols = DictAvancedSymbols[SelectedFont.Source];
                ListSymbolVisible(false);
            }
            else
                return;

            LoadSymbolViewByList(lstSymbols, SelectedFont);
            ((FrameworkElement)sender).Tag = ListenerType.Disabled;
        }

        private void LoadSymbolViewByList(List<string> lstSymbols, FontFamily font)
        {
            var countChildrenAdd = canvas.Children.Count;

            SymbolView lastSymbol = null;

            for (int i = 0; i < lstSymbols.Count; i++)
            {
                // Symbols past the number of cells are skipped. With 250 cells, only the first 250
                // symbols are shown.
                if (countChildrenAdd <= i)
                    continue;

                lastSymbol = canvas.Children[i] as SymbolView;

                lastSymbol.Text = lstSymbols[i];
                lastSymbol.FontFamily = font;
                lastSymbol.Visibility = Visibility.Visible;
            }
        }

        private void ListSymbolVisible(bool IsVisible)
        {
            IAnimatable currentSymbolView = null;

            // Every caller passes false, so loading starts from an all-hidden grid with no scaled
            // cells.
            Visibility visibility = IsVisible
                ? Visibility.Visible
                : Visibility.Hidden;

            System.Collections.IEnumerator enumChildren = canvas.Children.GetEnumerator();

            try
            {
                while (enumChildren.MoveNext())
                {
                    currentSymbolView = enumChildren.Current as IAnimatable;

                    (currentSymbolView as UIElement).Visibility = visibility;
                    (currentSymbolView as UIElement).RenderTransform = null;
                    (currentSymbolView as UIElement).SetValue(Panel.ZIndexProperty, 0);
                }
            }
            finally
            {
                // The enumerator is disposed only when it implements IDisposable.
                if (enumChildren is IDisposable)
                    (enumChildren as IDisposable).Dispose();
            }
        }

        private void OnPreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SymbolView sender1 = null; FrameworkElement originalSource = null;

            sender1 = e.Source as SymbolView;

            // A click on an element inside a cell reports that element, so its Parent is used to
            // find the owning SymbolView.
            if ((e.Source as SymbolView) == null)
            {
                originalSource = e.OriginalSource as FrameworkElement;

                if (originalSource != null)
                    sender1 = originalSource.Parent as SymbolView;
            }

            // A click outside any cell sets null, which clears the index to -1 and keeps
            // SelectedText as it was.
            SelectedItem = sender1;
        }

        private void CreateListSymbolView()
        {
            // Cells are 30 wide and rows 32 high; a row wraps when the next left offset reaches
            // the canvas width.
            double top = 0, offsetLeft = 0;
            int i = 0, j = 0;

            Border l = null;

            do
            {
                l = new SymbolView() { Visibility = Visibility.Hidden };
                l.SetValue(Canvas.LeftProperty, offsetLeft);
                l.SetValue(Canvas.TopProperty, top);

                canvas.Children.Add(l as SymbolView);

                offsetLeft += 30;

                // Example: with a canvas 300 wide, the tenth cell moves offsetLeft to 300, so ten
                // cells fit per row.
                if (offsetLeft >= canvas.Width)
                {
                    offsetLeft = 0;
                    top += 32;
                    i += 1;
                }

                j++;
            }
            while (j < 250);

            // Continuing the example, 250 cells make 25 wraps, so i is 25 and the height is 25 ×
            // 32 + 30 = 830.
            canvas.Height = (i * 32) + 30;
        }
    }
}
