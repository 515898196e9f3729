using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Markup;

namespace JalvaDor
{
  /// <summary>
  /// SharedResourceDictionary to share resources between resource dictionaries at compile time.
  /// Very helpful when you need to use already instantiated resources.
  /// Usage: <ResourceDictionary Source="ResourcesToShare.xaml" />
  /// </summary>
  [UsableDuringInitialization(true)]
  [Localizability(LocalizationCategory.Ignore)]
  [Ambient]
  public class SharedResourceDictionary : ResourceDictionary, IDisposableComponent, IDisposable
  {
    private static Dictionary<Uri, ResourceDictionary> _sharedDictionaries;
    private Uri _sourceUri;

    public Dictionary<Uri, ResourceDictionary> SharedDictionaries {
      get { return _sharedDictionaries; }
    }

    public SharedResourceDictionary()
    {
      if (null == _sharedDictionaries)
        _sharedDictionaries = new Dictionary<Uri, ResourceDictionary>();
    }


    public new Uri Source {
      get { return _sourceUri; }
      set {
        _sourceUri = value;

        // The first Source assignment for a URI loads it and registers this instance; later ones
        // for the same URI merge the registered dictionary instead of loading it again.
        if (!_sharedDictionaries.ContainsKey(value))
        {
          base.Source = value;

          _sharedDictionaries.Add(value, this);
        }
        else
          MergedDictionaries.Add(_sharedDictionaries[value]);
      }
    }

    #region IDisposableComponent
    private bool _disposed;
    public bool Disposed {
      get { return _disposed; }
    }
    /// <summary>
    /// Safe to call more than once; removes this instance's entry from the shared cache.
    /// </summary>
    public void Dispose()
    {
      if (!_disposed)
      {
        if (null != _sharedDictionaries && null != _sourceUri)
        {
          ResourceDictionary registered;
          if (_sharedDictionaries.TryGetValue(_sourceUri, out registered) && registered == this)
            _sharedDictionaries.Remove(_sourceUri);
        }
        if (null != base.MergedDictionaries)
          base.MergedDictionaries.Clear();

        _sourceUri = null;
        _disposed = true;

      }
    }
    #endregion
  }
}
