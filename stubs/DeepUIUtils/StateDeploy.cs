// Stand-in for the protection service's DeepUIUtils library, which can't be had here: the service's
// deployment states. Their numbers are those of the same states in SetupInProgressState, the value
// that the service writes under HKEY_LOCAL_MACHINE\Software\PrideVio\UI\InitialSetupInProgress, so
// the tray and the console's Home tab read one value the same way.
namespace DeepUIUtils
{
    public enum StateDeploy
    {
        IN_PROGRESS = 1,
        ERROR = 2,
        ERROR_CFG = 3,
        ERROR_EULA = 4,
        ERROR_COMPONENT = 5,
        WAIT_FOR_TOKEN = 13,
        ERROR_INSTALL_WSC_SUCCESSFULLY_REMOVED = 14
    }
}
