/*
 * Abstract property descriptor that keeps editing state for an indicator parameter: the parameter
 * and its config, a user-supplied input value, a validity flag, an auto-open flag, an edit
 * processor and a UI type editor. Subclasses set these through protected setters, while only the
 * input value can be set publicly. Small static helpers forward single calls to WPF members such
 * as resource sources, visibility, binding groups, hit testing and dispatchers. Its values are
 * never reported as needing serialization.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Threading;
namespace JalvaDor
{
    public abstract class ChartPropertyDescriptorBase : PropertyDescriptor
    {
        internal IndicatorParameter _param;
        internal IndicatorConfig _indicatorConfig;
        /// <summary>
        /// Stays false unless a subclass sets AutoOpenEditor.
        /// </summary>
        bool _autoOpenEditor = false;
        object _inputValue;
        EditPropertyProcessor _beginEditProcessor;
        UITypeEditor _editor;

        public virtual bool AutoOpenEditor
        {
            get { return _autoOpenEditor; }
            protected set { _autoOpenEditor = value; }
        }
        /// <summary>
        /// Stays false until a subclass marks the current value valid.
        /// </summary>
        bool _validValue = false;
        public virtual bool ValidValue
        {
            get { return _validValue; }
            protected set { _validValue = value; }
        }

        public virtual object InputValue { get { return _inputValue; } set { _inputValue = value; } }
        public virtual EditPropertyProcessor BeginEditProcessor { get { return _beginEditProcessor; } protected set { _beginEditProcessor = value; } }
        public virtual UITypeEditor Editor { get { return _editor; } protected set { _editor = value; } }
        internal static void InvokeSetValue(ResourceDictionary _resourceDictionary, Uri _resourceDictionaryUri) { _resourceDictionary.Source = _resourceDictionaryUri; }
        internal static void SetSource(Image _xaml, ImageSource chartSlideMenuImageSource) { _xaml.Source = chartSlideMenuImageSource; }
        internal static void InvokeSetVisible(UIElement _uiElement, Visibility visible) { _uiElement.Visibility = visible; }
        /// <summary>
        /// The ref argument is always overwritten, because BindingGroup.TryGetValue assigns its out
        /// parameter whether or not the lookup succeeds.
        /// </summary>
        internal static bool TryGetValue(BindingGroup _bindingGroup, object item, string value, ref object valueObject)
        {
            return _bindingGroup.TryGetValue(item, value, out valueObject);
        }
        internal static void InvokeHitTest(Visual _visual, HitTestFilterCallback filterCallback, HitTestResultCallback callback, HitTestParameters hitTestParameters)
        {
            VisualTreeHelper.HitTest(_visual, filterCallback, callback, hitTestParameters);
        }
        internal static Dispatcher GetDispatcher(DispatcherObject _dispatcherObject) { return _dispatcherObject.Dispatcher; }
        /// <summary>
        /// Passes a null attribute array to the base descriptor, so no attributes are attached at
        /// construction.
        /// </summary>
        public ChartPropertyDescriptorBase(string name) :
            base(name, null)
        { }
        /// <summary>
        /// Returns false for every component, so serializers treat the value as not needing to be
        /// persisted.
        /// </summary>
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }
    }
}
