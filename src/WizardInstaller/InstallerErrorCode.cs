/// <summary>
/// Numeric outcome codes for the installer: zero marks success and every other value names a
/// distinct failure, such as empty or invalid tokens and identifiers, no server connection, wrong
/// parameter counts, or unmet disk, memory, OS or .NET requirements.
/// </summary>
public enum InstallerErrorCode
{
    Success_OperationDone = 0,
    Failed_ManagementServerDoesNotExist = 1,
    Failed_InstallationTokenIsInvalid = 2,
    Failed_UnknownReason = 3,
    Failed_UnexpectedParameters = 4,
    Failed_NotEnoughParameters = 5,
    Failed_InstallationTokenIsEmpty = 6,
    Failed_ExternalApiGuidIsEmpty = 7,
    Failed_ExternalApiGuidIsInvalid = 8,
    Failed_NoServerConnection = 9,
    Failed_FullScanRandomizationValue = 10,
    Failed_NfsAndFsrArePresent = 11,
    Failed_ProtectedStorageIdIsInvalid = 12,
    Failed_WrongPassword = 13,
    Failed_InsuffcientDiskSpace = 14,
    Failed_InsuffcientRAM = 15,
    Failed_IncompatibleOSVersion = 16,
    Failed_ApplicationAlreadyInstalled = 17,
    Failed_IncompatibleDotNetVersion = 18
}
