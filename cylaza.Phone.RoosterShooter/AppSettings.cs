/*
 * Wraps the application's isolated-storage settings with typed helpers for reading and writing.
 * Reads go through GetValueOrDefault, which falls back to a caller-given default when a key is
 * absent or null. Writes go through AddOrUpdateValue, which only changes the in-memory dictionary.
 * The two bool properties pair each write with Save, so a property change is persisted at once.
 * Callers who use AddOrUpdateValue directly must call Save themselves.
 */
using System;
using System.Linq;
using System.IO.IsolatedStorage;

namespace cylaza.Phone.RoosterShooter
{
  public class AppSettings
  {
    // Our isolated storage settings
    private IsolatedStorageSettings _isolatedStore;

    // The isolated storage key names of our settings
    private const string CheckBoxSoundKeyName = "CheckBoxSound";
    private const string CheckBoxBackgroundSoundKeyName = "CheckBoxBackgroundSound";

    /// <summary>
    /// Constructor that gets the application settings.
    /// </summary>
    public AppSettings()
    {
      // If fetching ApplicationSettings throws, the exception is swallowed and _isolatedStore
      // keeps its default of null.
      try
      {
        // Get the settings for this application.
        _isolatedStore = IsolatedStorageSettings.ApplicationSettings;

      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Update a setting value for our application. If the setting does not exist, then add the setting.
    /// </summary>
    /// <param name="Key"></param>
    /// <param name="value"></param>
    /// <returns>true if the value is saved</returns>
    public bool AddOrUpdateValue(string Key, Object value)
    {
      // Returns true when the store was written, whether by replacing or by adding. The change
      // stays in memory until Save runs.
      bool valueChanged = false;

      // If the key exists
      if (_isolatedStore.Contains(Key))
      {
        // If the value has changed
        if (_isolatedStore[Key] != value)
        {
          // Store the new value
          _isolatedStore[Key] = value;
          valueChanged = true;
        }
      }
      // Otherwise create the key.
      else
      {
        _isolatedStore.Add(Key, value);
        valueChanged = true;
      }
      return valueChanged;
    }


    /// <summary>
    /// Get the current value of the setting, or if it is not found, set the 
    /// setting to the default setting.
    /// </summary>
    public T GetValueOrDefault<T>(string Key, T defaultValue)
    {
      T value;

      // If the key exists, retrieve the value.
      if (_isolatedStore.Contains(Key))
      {
        object valueAsObject = _isolatedStore[Key];
        // A stored null yields defaultValue. A stored value of another type makes the cast throw
        // InvalidCastException. For example, a key holding a boxed bool and read as bool returns
        // that bool.
        value = valueAsObject != null ? (T)valueAsObject : defaultValue;
      }
      // Otherwise, use the default value.
      else
      {
        value = defaultValue;
      }

      return value;
    }

    /// <summary>
    /// Save the settings.
    /// </summary>
    public void Save()
    {
      _isolatedStore.Save();
    }

    /// <summary>
    /// Define a bool key methods.
    /// </summary>
    public bool ContainsKey(string key)
    {
        // Empty and whitespace-only keys are rejected as well, with the same ArgumentNullException
        // as null.
        if (string.IsNullOrWhiteSpace(key))
        {
            throw new ArgumentNullException("key");
        }

        return _isolatedStore.Contains(key);
    }

    /// <summary>
    /// Property to get and set a CheckBoxSound Setting Key.
    /// </summary>
    public bool CheckBoxSound
    {
      get
      {
        // An unset key reads as true, so sound is on until the user turns it off.
        return GetValueOrDefault<bool>(CheckBoxSoundKeyName, true);
      }
      set
      {
        AddOrUpdateValue(CheckBoxSoundKeyName, value);
        // Saving straight after the update writes this single change to storage.
        Save();
      }
    }

    /// <summary>
    /// Property to get and set a CheckBoxBackgroundSound Setting Key.
    /// </summary>
    public bool CheckBoxBackgroundSound
    {
      get
      {
        // An unset key reads as false, unlike CheckBoxSound, so background sound starts off.
        return GetValueOrDefault<bool>(CheckBoxBackgroundSoundKeyName, false);
      }
      set
      {
        AddOrUpdateValue(CheckBoxBackgroundSoundKeyName, value);
        Save();
      }
    }
  }
}
