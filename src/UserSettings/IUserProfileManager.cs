/*
 * Exposes a user profile's default-settings manager as read-only.
 */
using JalvaDor.UserSettings.Defaults;
namespace JalvaDor.UserSettings {
    public interface IUserProfileManager {
        IDefaultManager Defaults { get; }
    }
}
