/// <summary>
/// Int-backed setup and protection states, numbered implicitly from Unknown at 0 to
/// SetupReloadedSuccess at 16, so the order of members fixes their values.
/// </summary>
public enum SetupInProgressState: int{
    Unknown,
    SetupInProgress,
    SetupErrorServerCommunication,
    SetupErrorRegistration,
    SetupErrorConfigDownload,
    SetupErrorUpdateError,
    Protected,
    Disabled,
    FullScan,
    IsolatedFromNetwork,
    DownloadingConfigFiles,
    UpdateError,
    ConfigDownloadError,
    WaitingToValidateToken,
    SetupErrorTokenIsInvalid,
    Pending,
    SetupReloadedSuccess
}
