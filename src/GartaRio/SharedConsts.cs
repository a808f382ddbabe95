/*
 * Names the registry locations shared by the agent and its interface: full key paths under
 * HKEY_LOCAL_MACHINE, bare value names read or written under those keys, and a few paths in the
 * native \REGISTRY\MACHINE form. Key paths are built by joining earlier constants, so every
 * settings key descends from SETTINGS_KEY and most Enable keys sit one level below their feature
 * key. Value names carry no key; the caller picks it, and several names repeat the same string.
 * Every member is const, so the compiler copies each string into its callers, and a changed value
 * takes effect only once they are rebuilt.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace GartaRio {

    /// <summary>
    /// Joined const strings are folded at compile time, and @"\CI" equals "\\CI", so
    /// INJECTION_SETTINGS_KEY and DYNAMIC_POLICY_REG name one key; DC_ENABLE_KEY is joined straight
    /// from SETTINGS_KEY. Example: FIREWALL_ENABLE_KEY is SETTINGS_KEY plus \Management, \Firewall
    /// and \Enable, giving HKEY_LOCAL_MACHINE\Software\PrideVio\Settings\Management\Firewall\Enable.
    /// Paths starting HKEY_LOCAL_MACHINE are full key names as taken by
    /// Microsoft.Win32.Registry.GetValue and SetValue; a 32-bit process on 64-bit Windows is
    /// redirected from Software to Software\WOW6432Node unless it opens a 64-bit registry view.
    /// </summary>
    internal class SharedConsts {
            /// <summary>
            /// Will hold value of DI,
            /// Added for Tanium Export
            /// </summary>
            public const string PRODUCT_NAME = "PrideVio";
            /// <summary>
            /// Software registery Root key
            /// </summary>
            public const string SOFTWARE_ROOT_KEY = @"HKEY_LOCAL_MACHINE\Software\PrideVio";

            /// <summary>
            /// Settings Registry key
            /// </summary>
            public const string SETTINGS_KEY = @"HKEY_LOCAL_MACHINE\Software\PrideVio\Settings";


            /// <summary>
            /// The UI Registry key 
            /// </summary>
            public const string UI_KEY = "HKEY_LOCAL_MACHINE\\Software\\PrideVio\\UI";

            /// <summary>
            /// The UI command Registery
            /// </summary>
            public const string UI_COMMAND = "HKEY_LOCAL_MACHINE\\Software\\PrideVio\\UI\\Cmd";

            /// <summary>
            /// The collect client log command registry key
            /// </summary>
            public const string UI_COLLECT_LOGS_COMMAND = UI_COMMAND + "\\CollectLogs";

            /// <summary>
            /// The check for updates command registry key.
            /// </summary>
            public const string UI_CHECK_FOR_UPDATES_COMMAND = UI_COMMAND + "\\CheckForUpdates";


            /// <summary>
            /// Management settings Registry key
            /// </summary>
            public const string MGMT_SETTINGS_KEY = SETTINGS_KEY + "\\Management";

            /// <summary>
            /// Static settings Registry key - Will hold the path of the static settings of the product
            /// </summary>
            public const string STATIC_SETTINGS_KEY = SETTINGS_KEY + "\\Static";

            /// <summary>
            /// Ransom settings Registry key
            /// </summary>
            public const string RANSOM_SETTINGS_KEY = SETTINGS_KEY + "\\Ransom";

            /// <summary>
            /// Network settings Registry key
            /// </summary>
            public const string NETWORK_SETTINGS_KEY = SETTINGS_KEY + "\\Network";

            /// <summary>
            /// Injection settings Registry key - Will hold the path of the injection protection policy
            /// </summary>
			public const string INJECTION_SETTINGS_KEY = SETTINGS_KEY + "\\CI";

			/// <summary>
			/// Dynamic policy Registry key - Will hold the path of the dynamic protection policy
			/// </summary>
            public const string DYNAMIC_POLICY_REG = SETTINGS_KEY + @"\CI";

            /// <summary>
            /// Thread hijack protection Settings Registry key - Will hold the path of the TH protection policy
            /// </summary>
            public const string TH_SETTINGS_KEY = SETTINGS_KEY + "\\TH";

            /// <summary>
            /// Recovery settings Registry key - Will hold the path of the VSS protection policy which monitors file changes
            /// </summary>
            public const string RECOVERY_SETTINGS_KEY = SETTINGS_KEY + "\\Recovery";

            /// <summary>
            /// Preimplementer tool - Will hold the last policy applied on the endpoint
            /// </summary>
            public const string LAST_POLICY_SETTINGS_KEY = SETTINGS_KEY + "\\LastPolicy";
             
            /// <summary>
            /// Firewall settings Registry key
            /// </summary>
            public const string FIREWALL_SETTINGS_KEY = MGMT_SETTINGS_KEY + "\\Firewall";

            /// <summary>
            /// Management Enable key - Will hold the Management enable/disable key
            /// </summary>
            public const string MGMT_ENABLE_KEY = MGMT_SETTINGS_KEY + "\\Enable";

            /// <summary>
            /// Static Enable key - Will hold the Static enable/disable key
            /// </summary>
            public const string STATIC_ENABLE_KEY = STATIC_SETTINGS_KEY + "\\Enable";

            /// <summary>
            /// Ransom Enable key
            /// </summary>
            public const string RANSOM_ENABLE_KEY = RANSOM_SETTINGS_KEY + "\\Enable";

            /// <summary>
            /// Network Enable key
            /// </summary>
            public const string NETWORK_ENABLE_KEY = NETWORK_SETTINGS_KEY + "\\Enable";

            /// <summary>
            /// Firewall Enable key
            /// </summary>
            public const string FIREWALL_ENABLE_KEY = FIREWALL_SETTINGS_KEY + "\\Enable";

            /// <summary>
            /// Thread Hijack Enable key - Will hold th thread hijack protection Enable/Disnable key
            /// </summary>
            public const string TH_ENABLE_KEY = TH_SETTINGS_KEY + "\\Enable";

            /// <summary>
            /// Injection Enable key - Will hold the injection protection Enable/Disnable key
            /// </summary>
            public const string INJECTION_ENABLE_KEY = INJECTION_SETTINGS_KEY + "\\Enable";

            /// <summary>
            /// Dynamic Enable key - Will hold the dynamic protection Enable/Disnable key
            /// </summary>
            public const string DC_ENABLE_KEY = SETTINGS_KEY + "\\DC" + "\\Enable";

            /// <summary>
            /// Recovery Enable key - Will hold the VSS protection Enable/Disnable key
            /// </summary>
            public const string RECOVERY_ENABLE_KEY = RECOVERY_SETTINGS_KEY + "\\Enable";

            /// <summary>
            /// Debug mode Registry key - Will hold boolean on and off values full
            /// </summary>
            public const string DEBUG_MODE_KEY = MGMT_SETTINGS_KEY + "\\DebugMode";

            /// <summary>
            /// Debug mode reset switch Registry key  - Will hold boolean on and off values full
            /// </summary>
            public const string DEBUG_MODE_RESET_SWITCH_KEY = MGMT_SETTINGS_KEY + "\\DebugModeResetSwitch";

            /// <summary>
            /// TH api bitmask Registry key
            /// </summary>
            public const string TH_API_BITMASK_KEY = TH_SETTINGS_KEY + "\\APIBitMask";

            /// <summary>
            /// Reg value of Network volatile disable - Default Network policies values
            /// </summary>
            public const string NETWORK_VOLATILE_DISABLE_KEY_NAME = "VolatileDisable";

            /// <summary>
            /// The Agent state Registry key 
            /// </summary>
            public const string AGENT_STATE_KEY = SETTINGS_KEY + "\\State";
            
            /// <summary>
            /// The Agent debug mode state Registry key value 
            /// </summary>
            public const string DEBUG_MODE_ENABLED_VALUE = "DebugModeEnabled";
            
            /// <summary>
            /// The Agent debug mode switch Registry key value
            /// </summary>
            public const string DEBUG_MODE_SWITCH_KEY_VALUE = "DebugModeSwitch";
            
            /// <summary>
            /// Agent injection settings - not supported
            /// </summary>
            public const string SHOULD_ENABLE_INJECTION_VALUE = "ShouldEnableInjection";

            /// <summary>
            /// Deep cloud settings value
            /// </summary>
            public const string DCLOUD_SETTINGS_VALUE = "CloudReputation";

            /// <summary>
            /// The notifications settings value - Should agent show popup notifications
            /// </summary>
            public const string NOTIFICATIONS_SETTINGS_VALUE = "ShowNotifications";

            /// <summary>
            /// Should invoke debug logs collection upon every suspicious file detection. 
            /// </summary>
            public const string DEBUGLOGS_SETTINGS_VALUE = "DebugLogs";

            /// <summary>
            /// The opt in value
            /// </summary>
            public const string OPT_IN_SETTINGS_VALUE = "OptIn";

            /// <summary>
            /// A value name, not a key path, so the key it lives under comes from the caller.
            /// Registry value names match without regard to case, so this also finds a value stored
            /// as language or LANGUAGE.
            /// </summary>
            public const string LANGUAGE_SETTINGS_VALUE = "Language";

            /// <summary>
            /// Agent Automatic language - Should the agent automatically detect the language
            /// </summary>
            public const string AUTO_LANGUAGE_SETTINGS_VALUE = "AutoLanguage";

            /// <summary>
            /// The external API enabled value
            /// </summary>
            public const string EXTERNAL_API_ENABLED_VALUE = "IsExternalApiEnabled";

            /// <summary>
            /// The external API events to client value
            /// </summary>
            public const string EXTERNAL_API_EVENTS_TO_CLIENT_VALUE = "ExternalApiEventsSentToClient";

            /// <summary>
            /// The external API events to queue value
            /// </summary>
            public const string EXTERNAL_API_EVENTS_TO_QUEUE_VALUE = "ExternalApiEventsAddedToQueue";

            /// <summary>
            /// The Tanium events to queue value
            /// </summary>
            public const string TANIUM_EVENTS_TO_QUEUE_VALUE = "TaniumEventsAddedToQueue";

            /// <summary>
            /// The Tanium events to client value
            /// </summary>
            public const string TANIUM_EVENTS_TO_CLIENT_VALUE = "TaniumEventsSentToClient";

            /// <summary>
            /// The Tanium enabled value
            /// </summary>
            public const string TANIUM_ENABLED_VALUE = "IsTaniumEnabled";

            /// <summary>
            /// The external API vendor value
            /// </summary>
            public const string EXTERNAL_API_VENDOR_VALUE = "ExternalApiVendor";

            /// <summary>
            /// From here value names mix PascalCase and lowerCamel spelling. The registry ignores
            /// case, but the exact spelling still matters wherever the same string is matched
            /// case-sensitively, such as a key in a Dictionary built with the default comparer.
            /// </summary>
            public const string SHOULD_SEND_EVENTS_TO_APPLIANCE = "shouldSendEvents";
             
            /// <summary>
            /// The stored string ends in Users while the constant name ends in USER; always use the
            /// string as written.
            /// </summary>
            public const string SHOULD_SEND_LOGGED_IN_USER = "shouldSendLoggedInUsers";
             
			/// <summary>
			/// The agent recommended version last toast displayed
			/// </summary>
			public const string LAST_UPDATE_TOAST_VALUE = "LastUpdateToast";

			/// <summary>
			/// The agent updates registry value
			/// </summary>
			public const string UPDATES_VALUE = "Update";

            /// <summary>
            /// The agent client license
            /// </summary>
            public const string CLIENT_LICENSE = "ClientLicense";

            /// <summary>
            /// The Enable value to match the registry key allowing disabling the agent
            /// </summary>
            public const string ENABLE_VALUE_NAME = "Enable";

            /// <summary>
            /// The Online status value - use as a threshold for the client to detect the appliance status 
            /// </summary>
            public const string ONLINE_STATUS_THRESHOLD_SECONDS_VALUE = "OnlineStatusThreshold";

            /// <summary>
            /// The State value - Will show the client status - enable by default
            /// </summary>
            public const string STATE_VALUE_NAME = "State";

            /// <summary>
            /// The update value - Will hold the path to the aegnt sector 
            /// </summary>
            public const string UPDATE_VALUE = "update";

            /// <summary>
            /// The appliance port value - Will hold the appliance port value
            /// </summary>
            public const string APPLIANCE_PORT_VALUE = "AppliancePort";

            /// <summary>
            /// The deep cloud token value
            /// </summary>
            public const string DCLOUD_TOKEN_VALUE = "CloudToken";

            /// <summary>
            /// The deep cloud Ransom protection value
            /// </summary>
            public const string SHOULD_ENABLE_RANSOM_VALUE = "ShouldEnableETP";

            /// <summary>
            /// The API BitMask value
            /// </summary>
            public const string API_BITMASK_VALUE = "APIBitMask";

            /// <summary>
            /// Key to determine whether agent is managed or un managed. This key should also exist under Management/Settings tree.
            /// </summary>
            public const string AGENT_SKU_VALUE_NAME = "InstallType";

            /// <summary>
            /// Value of INSTALL_TYPE to indicate that this agent is a managed agent.
            /// </summary>
            public const string AGENT_SKU_TYPE_MANAGED = "managed";

            /// <summary>
            /// Value of INSTALL_TYPE to indicate that this agent is a unmanaged agent.
            /// </summary>
            public const string AGENT_SKU_TYPE_UNMANAGED = "airgapped";

            /// <summary>
            /// Value of INSTALL_TYPE to indicate that this agent is a NAS agent.
            /// </summary>
            public const string AGENT_SKU_TYPE_NAS = "dps";

            /// <summary>
            /// Whether this unmanaged client had completed full db updates.
            /// This key is relevant only to unmanaged clients.
            /// </summary>
            public const string AUTOUPDATES_SETTINGS_VALUE = "AutomaticUpdates";

            /// <summary>
            ///  The UID for the client set by platform.
            ///  This key is relevant only for managed clients.
            /// </summary>
            public const string CLIENT_UID = "ClientUID";

            /// <summary>
            /// The registration api key for all clients
            /// </summary>
            public const string REGISTRATION_API_KEY = "Key";

            /// <summary>
            /// The Agent Environment.
            /// Getting the Environment from registry.
            /// </summary>
            public const string AGENT_ENVIRONMENT = "Env";

            /// <summary>
            /// Value name only; the data type and format stored under it are set by whoever writes
            /// it, and nothing here limits them.
            /// </summary>
            public const string CUSTOMER_ID = "CustomerID";

            /// <summary>
            /// Use the string PCTPUUID exactly as given; it is compared as a name and has no inner
            /// structure here.
            /// </summary>
            public const string TECH_PULSE_UUID_VALUE = "PCTPUUID";

            /// <summary>
            /// Same string, brainPackageVersion, as LAST_POLICY_VALUE_BRAIN_VERSION below, so under
            /// any one key both constants address a single value; whether they hold the same data
            /// depends on which key each caller opens.
            /// </summary>
            public const string BRAIN_PKG_VERSION = "brainPackageVersion";

			/// <summary>
			/// product type - 32bit or 64bit
			/// </summary>
			public const string PRODUCT_TYPE_KEY = "ProductType";

            /// <summary>
            /// Agent first full scan.
            /// </summary>
            public const string INITIAL_SETUP_IN_PROGRESS_VALUE = "InitialSetupInProgress";

            /// <summary>
            /// Agent first full scan last file id.
            /// </summary>
            public const string FULL_SCAN_STOPPED_FILE_ID_VALUE = "LastScannedFileId";

            /// <summary>
            /// Agent should terminate process and its siblings.
            /// Used as a flag from to command line and policy.
            /// </summary>
            public const string SHOULD_TERMINATE_PROCESS_SIBLINGS ="shouldTerminateProcessSiblingsAndChildren";

            /// <summary>
            /// Whether agent should handle locally blacklisted processes.
            /// Used as a flag from to command line and policy.
            /// </summary>
            public const string DISABLE_LOCALLY_BLACKLIST_PROCESSES = "shouldDisableLocallyBlacklistedProcesses";

            /// <summary>
            /// Full scan file count.
            /// </summary>
            public const string FULL_SCAN_FILE_COUNT = "FullScanCount";

            /// <summary>
            /// Sits with LastScannedFileId, FullScanCount and LastScanned, the other values that
            /// record how far a full scan has got.
            /// </summary>
            public const string LAST_SCANNED_VOLUME_VALUE = "LastScannedVolume";
            
            /// <summary>
            /// Last full/ndr scan time. Recorded in seconds since Jan 1 1970.
            /// </summary>
            public const string LAST_SCANNED = "LastScanned";

            /// <summary>
            /// Registration token key
            /// </summary>
            public const string REGISTRATION_TOKEN_KEY = "RegistrationToken";

            /// <summary>
            /// Whether the registration token was validated or not. Used in the disable flow.
            /// </summary>
            public const string REGISTRATION_TOKEN_VALIDATED = "RegistrationTokenValidated";

            /// <summary>
            /// Whether the agent static configuration or policy was loaded successfully or need retry
            /// </summary>
            public const string STATIC_CONFIGURATION_FIRST_LOADED = "StaticConfigurationLoaded";

            /// <summary>
            /// Used to distinguish the count of analyzed files between clients that do not send files to the appliance and those that do.
            /// </summary>
            public const string ANALYZED_COUNT = "Analyzed";

            /// <summary>
            /// Used to distinguish the count of prevented files between clients that do not send files to the appliance and those that do.
            /// </summary>
            public const string PREVENTED = "Prevented";

            /// <summary>
            /// Used to set the download config percent for the upgrade progress bar
            /// </summary>
            public const string CONFIG_DOWNLOAD_PERCENT = "ConfigDownloadPercent";

            /// <summary>
            /// Used to set the reload config percent for the upgrade progress bar
            /// </summary>
            public const string CONFIG_RELOAD_PERCENT = "ConfigReloadPercent";

             /// <summary>
            /// Used to set the scan percent for the upgrade progress bar
            /// </summary>
            public const string SCAN_PERCENT = "ScanPercent";

             /// <summary>
            /// Used to set the full scan status for the upgrade progress bar
            /// </summary>
            public const string SCAN_STATUS = "scanStatus";

            /// <summary>
            /// Scan-state value name next to ScanPercent and scanStatus, which the summaries above
            /// tie to the upgrade progress bar; it is a separate value from both, and its data type
            /// is chosen by its writer.
            /// </summary>
            public const string IS_SCAN_RUNNING = "IsScanRunning";

             /// <summary>
            /// Used to determine the maximum value of full scan real time kick off randomization
            /// </summary>
            public const string FSR = "fullScanRandomizationMaximumValue";

             /// <summary>
            /// Used to determine the exact value of full scan real time kick off randomization
            /// </summary>
            public const string FSR_RANDOMIZED = "fullScanRandomizedValue";

			/// <summary>
			///Used as an indicator of agent full scan progress completion.
			/// </summary>
			public const string FSR_START_TIME = "fullScanRandomizationStartTime";

            /// <summary>
            /// The number of files scanned on the last static full scan event.
            /// </summary>
            public const string NUMBER_OF_FILES_SCANNED_LAST_STATIC = "NumberOfFilesScannedOnLastStaticFullScan";


            /// <summary>
            /// Used as an indicator that there is a pending static policy upgrade.
            /// </summary>
            public const string PENDING_FULL_SCAN = "isPendingFullScan";

            /// <summary>
            /// Time value name with no stated unit, unlike LAST_SCANNED above, given as seconds
            /// since the Unix epoch; check the writer before comparing the two.
            /// </summary>
            public const string SCAN_COMPLETE_TIME = "ScanCompleteTime";

            /// <summary>
            /// Value name, not a key: it is looked up under whichever key the caller opens, such as
            /// AGENT_STATE_KEY or SETTINGS_KEY.
            /// </summary>
            public const string AGENT_VERSION = "Version";

            public const string UNKNOWN_VERSION_VALUE = "0.0.0.0";

            /// <summary>
            /// This value contains the detection level. This is required to indicate the token info bar on the UI.
            /// </summary>
            public const string DETECTION_LEVEL = "detectionLevel";

            /// <summary>
            /// This value contains the prevention level. This is required to indicate the token info bar on the UI.
            /// </summary>
            public const string PREVENTION_LEVEL = "preventionLevel";

            /// <summary>
            /// Value name only; the time format or unit stored under it is fixed by its writer.
            /// </summary>
            public const string LAST_APPLIANCE_SUCCESSFUL_RESPONSE = "LastApplianceSuccessfulResponse";

            /// <summary>
            /// lowerCamel, unlike LastApplianceSuccessfulResponse above; the registry treats both
            /// names without regard to case.
            /// </summary>
            public const string LAST_ALERT_TIME = "lastAlertTime";

            /// <summary>
            /// Contains the package version that is on client machine.
            /// </summary>
            public const string LAST_POLICY_VALUE_BRAIN_VERSION = "brainPackageVersion";

            /// <summary>
            /// Contains The ID for the brain package that is on client machine
            /// </summary>
            public const string LAST_POLICY_VALUE_PACKAGE_ID = "packageID";

            /// <summary>
            /// Contains The ID (in Platform) for the policy that is on client machine.
            /// </summary>
            public const string LAST_POLICY_VALUE_POLICY_ID = "policyID";

            /// <summary>
            /// Contains The name of the policy that is on client machine.
            /// </summary>
            public const string LAST_POLICY_VALUE_POLICY_NAME = "policyName";

            /// <summary>
            /// Contains the type of bain package (annip/oscve/oscgeneric/linuxcve/complete/full?)
            /// </summary>
            public const string LAST_POLICY_VALUE_PACKAGE_TYPE = "packageType";

            /// <summary>
            /// Contains the date the package was created. In YYYYMMDD format.
            /// </summary>
            public const string LAST_POLICY_VALUE_CREATED_ON_RAW = "createdOnYMD";

            /// <summary>
            /// Contains the timestamp the package was created.
            /// </summary>
            public const string LAST_POLICY_VALUE_CREATED_ON_TIMESTAMP = "createdOnUTC";

            /// <summary>
            /// True if the package on the client is complete? Otherwise False.
            /// </summary>
            public const string LAST_POLICY_VALUE_IS_COMPLETE_PACKAGE = "isFullPackage";

            /// <summary>
            /// This is the registry that exist when the driver is loaded.
            /// It is the default key path in the registry if no rule is defined.
            /// Path in registry is <PRODUCT_NAME>\<ClientID>\<LoggedInUserID>\registry key path
            /// </summary>
            public const string DRIVER_SOFTWARE_KEY = @"\REGISTRY\MACHINE\SOFTWARE\PRIDEVIO";

            /// <summary>
            /// Expands to \REGISTRY\MACHINE\SOFTWARE\PRIDEVIO\*, the exact key plus a \* segment.
            /// \REGISTRY\MACHINE is the kernel's name for HKEY_LOCAL_MACHINE, so this is the
            /// SOFTWARE_ROOT_KEY tree in native form.
            /// </summary>
            public const string DRIVER_SOFTWARE_KEY_WILDCARD = DRIVER_SOFTWARE_KEY + "\\*";

            /// <summary>
            /// Same text as DRIVER_SOFTWARE_KEY with nothing appended, so it names the root key
            /// alone where the form above adds \*.
            /// </summary>
            public const string DRIVER_SOFTWARE_KEY_EXACT = DRIVER_SOFTWARE_KEY;

            /// <summary>
            /// The last segment ends in *; as a prefix pattern it covers numbered control sets such
            /// as ControlSet001 but not CurrentControlSet, whose name does not start with
            /// CONTROLSET; TALRIDEX_KEY_EXACT spells CURRENTCONTROLSET out in full.
            /// </summary>
            public const string CONTROL_SET_KEY = @"\REGISTRY\MACHINE\SYSTEM\CONTROLSET*";

            /// <summary>
            /// Holds exactly the string of CONTROL_SET_KEY with no Services segment added, so the
            /// two constants cannot be told apart by value.
            /// </summary>
            public const string CONTROL_SERVICES_KEY = CONTROL_SET_KEY;

            /// <summary>
            /// Windows lists installed programs from the subkeys of this key. A 32-bit process on
            /// 64-bit Windows that reads it by this name is redirected to the WOW6432Node copy, so
            /// entries written only in the 64-bit view are not seen that way.
            /// </summary>
            public const string APPLICATION_ADD_REMOVE_KEY = @"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\Uninstall";

            /// <summary>
            /// Display text kept beside the Uninstall key path; Uninstall subkeys describe their
            /// program in a DisplayName value, so any comparison with that data must match its text
            /// exactly.
            /// </summary>
            public const string APPLICATION_DISPLAY_NAME = "NorlaRio Service";

            /// <summary>
            /// The key holding information on whether the mvi was successfully registered.
            /// Uses in the status of the mvi shown in the UI. 
            /// </summary>
            public const string MVI_KEY = "WSC";

            /// <summary>
            /// The key holding information on whether the mvi was registered. Uses when disabling mvi in order to know what value
            /// should be written to the WSC key (whether to remove mvi or just set to disabled).
            /// </summary>
            public const string MVI_REGISTERED_KEY = "WSCRegistered";

            /// <summary>
            /// The keyholding the configured status on whether to include process details in the event sent. If false, it will only include the direct parent.
            /// </summary>
            public const string FULL_PROCESS_TREE_IN_EVENT_KEY = "FullProcessTreeInEvent";

            /// <summary>
            /// Contain the key of the talridex.
            ///
            /// <remarks>This is used to indicate if the client is deactivated.</remarks>
            /// </summary>
            public const string TALRIDEX_KEY_EXACT = @"\REGISTRY\MACHINE\SYSTEM\CURRENTCONTROLSET\SERVICES\TALRIDEX";


            /// <summary>
            /// Configurable password for uninstalling the client.
            /// </summary>
            public const string UNINSTALL_PASSWORD = "UninstallPassword";

            /// <summary>
            /// Configurable password for disabling the client.
            /// </summary>
            public const string DISABLE_PASSWORD = "DisablePassword";

            /// <summary>
            /// Configurable password for uninstalling/disabling network
            /// </summary>
            public const string NETWORK_UNINSTALL_PASSWORD = "NetworkUninstallPassword";

            /// <summary>
            /// Show UI
            /// </summary>
            public const string DISPLAY_UI = "icdisplay";

            /// <summary>
            /// Action key for malicious event
            /// </summary>
            public const string ACTION_MALICIOUS = "actionMalicious";

            /// <summary>
            /// Prevent execution value
            /// </summary>
            public const string PREVENT_EXECUTION_VALUE = "PREVENT_EXECUTION";

            /// <summary>
            /// Debug mode password
            /// </summary>
            public const string DEBUG_MODE_PASSWORD = "debugModePassword";

            /// <summary>
            /// Appliance URL DNS name
            /// </summary>
            public const string APPLIANCE_URL = "DApplianceIP";

            /// <summary>
            /// Whether proxy authentication should be ignored. installer optional parameter.
            /// </summary>
            public const string APPLIANCE_PROXY = "IgnoreProxy";

            /// <summary>
            /// The proxy type setting. Will register that this client will automatically identify proxy settings.
            /// </summary>
            public const string APPLIANCE_PROXY_TYPE = "ProxyType";

            /// <summary>
            /// Contains the HTTPS proxy url
            /// </summary>
            public const string APPLIANCE_MANUAL_PROXY = "ManualProxySetting";

            /// <summary>
            ///     The Environment Api key in registry for Registry Key: Anonymous UID
            ///     Getting the Environment Api key from registry.
            /// </summary>
            public const string APPLIANCE_CLIENT_ID = "ClientID";

            /// <summary>
            /// Agent appliance port.
            /// </summary>
            public const string APPLIANCE_PORT = "AppliancePort";

            /// <summary>
            ///     Allow the client to be updated through additional appliances.
            /// </summary>
            public const string ALLOW_ADDITIONAL_CERTS = "AllowAdditionalCerts";

            /// <summary>
            /// Active script host the agent should initially listen to.
            /// </summary>
            public const string ACTIVE_SCRIPT_HOST = "msa";

            /// <summary>
            /// Office macro setting
            /// </summary>
            public const string OFFICE_MACRO_SETTING = "officeMacroSettings";

            /// <summary>
            /// The client guid that was set in PostInstallationConfig method.
            /// </summary>
            public const string UNMANAGED_CLIENT_ID = "ClientID";

            /// <summary>
            /// The client "cluster" command prefix to retrieve cluster cname information. 
            /// </summary>
            public const string CLUSTER_NAME = @"HKEY_LOCAL_MACHINE\Cluster\";

            /// <summary>
            /// the main reg key for recover application support
            /// </summary>
            public const string WINDOWS_RUN_ONCE_KEY_COMPLETE = @"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\RunOnce";

            /// <summary>
            /// Registry to specify to driver to be used for injection (32-bit or 64-bit)
            /// </summary>
            public const string INJECTIONS_MAX_LOADER_THREAD_FAKE_KEY = "MLTF";

            /// <summary>
            /// VDI installation status - VdiInstallationMode
            /// </summary>
            public const string VDI_INSTALLATION_STATUS = "VdiInstallationMode";

            /// <summary>
            /// Value for recovery service start delay, leftover from upgrade from older version works only on static
            /// </summary>
            public const string RECOVERY_SERVICE_START_DELAY = "recoveryStartDelay";

            /// <summary>
            /// Value for recovery service reattempt interval, leftover from upgrade from older version works only on static
            /// </summary>
            public const string RECOVERY_SERVICE_INTERVAL = "recoveryInterval";

            /// <summary>
            /// Interval value name with no unit in its name, unlike knownThreatsTimeoutMilliSeconds
            /// and THUDPCacheTTLSeconds below, so writer and reader must agree on the unit.
            /// </summary>
            public const string LOGS_REPORTER_INTERVAL = "logsReporterInterval";

            /// <summary>
            /// Should client aggregate events.
            /// </summary>
            public const string SHOULD_AGGREGATE_EVENTS_KEY = "shouldAggregateEvents";

            /// <summary>
            /// Events time threshold value to aggregate events.
            /// </summary>
            public const string EVENTS_AGGREGATION_THRESHOLD_KEY = "eventsAggregationThreshold";

            /// <summary>
            /// Deep Cloud agent statistcis interval
            /// </summary>
            public const string CLOUD_STATISTICS_INTERVAL_KEY = "RepetitiveEventsStatisticsInterval";
            
            /// <summary>
            /// Deep Cloud agent repetitive events reporter batch interval
            /// </summary>
            public const string CLOUD_STATISTICS_BATCH_INTERVAL_KEY = "RepetitiveEventsStatisticsBatchInterval";

            /// <summary>
            /// Deep Cloud agent repetitive events batch size
            /// </summary>
            public const string CLOUD_STATISTICS_BATCH_SIZE_KEY = "RepetitiveEventsStatisticsBatchSize";

            /// <summary>
            /// Repetitive events key - enable
            /// </summary>
            public const string REPETITIVE_EVENTS_ENABLE_KEY = "repetitiveEventsEnable";

            /// <summary>
            /// Repetitive events key - interval
            /// </summary>
            public const string REPETITIVE_EVENTS_INTERVAL_KEY = "repetitiveEventsInterval";

            /// <summary>
            /// Excluded events key
            /// </summary>
            public const string REPETITIVE_EVENTS_EXCLUDED_EVENTS_KEY = "repetitiveEventsExcludedEvents";

            /// <summary>
            /// Repetitive events key - max send per event
            /// </summary>
            public const string REPETITIVE_EVENTS_MAX_SENDS_PER_EVENT_KEY = "repetitiveEventsToSend";

            /// <summary>
            /// Repetitive events key - statistics interval
            /// </summary>
            public const string REPETITIVE_EVENTS_STATISTICS_INERVAL_KEY= "repetitiveEventsStatisticsInterval";

            /// <summary>
            /// Configuration to allow/disable B2 events.
            /// </summary>
            public const string SHOULD_SEND_FILE_NOT_FOUND_EVENTS_KEY = "shouldSendFileNotFoundEvents";

            /// <summary>
            /// Should client support SMB 1.0 policy.
            /// When false, the agent will be disabled in this case.
            /// </summary>
            public const string SUPPORT_SMB_POLICY = "supportsmb";

            /// <summary>
            /// Marker for whether to delete full db upon upgrade
            /// </summary>
            public const string SHOULD_DELETE_FULL_DB_ON_UPGRADE = "shouldDeleteFullDBOnUpgrade";
            
            /// <summary>
            /// Configure the minimal rate of usage of the agent's disk space before the full update.
            /// </summary>
            public const string FULL_DB_THRESHOLD_PERCENT = "fullDBThresholdPercent";


            /// <summary>
            /// The THUDP cache ttl value
            /// </summary>
            public const string TH_UDP_CACHE_TTL_SECONDS = "THUDPCacheTTLSeconds";

            /// <summary>
            /// The known threats timeout value
            /// </summary>
            public const string KNOWN_THREATS_TIMEOUT_KEY = "knownThreatsTimeoutMilliSeconds";
            
            /// <summary>
            /// Flag value name in the lowerCamel style of the policy settings around it; like the
            /// other bare names it is found under whichever key the caller opens.
            /// </summary>
            public const string DCLOUD_ENRICHMENT_ENABLE_KEY = "dcloudEnrichmentEnable";

            /// <summary>
            /// Should use v2 of office validation.
            /// </summary>
            public const string SHOULD_USE_NEW_OFFICE_VALIDATION = "shouldUseNewOfficeValidation";

            /// <summary>
            /// Determines whether popup bottom line should be displayed.
            /// </summary>
            public const string DISPLAY_AGENT_POPUP_CUSTOMIZATION = "shouldDisplayAgentPopupCustomization";

            /// <summary>
            /// Determines whether first line should be displayed
            /// </summary>
            public const string POPUP_CUSTOMIZATION_FIRST_LINE = "agentPopupCustomizationFirstLine";

            /// <summary>
            /// Determines whether first line should be displayed as link
            /// Defaulted to false
            /// </summary>
            public const string POPUP_CUSTOMIZATION_FIRST_LINE_IS_LINK = "agentPopupCustomizationFirstLineIsLink";

            /// <summary>
            /// Determines whether second line should be displayed
            /// </summary>
            public const string POPUP_CUSTOMIZATION_SECOND_LINE = "agentPopupCustomizationSecondLine";

            /// <summary>
            /// Determines whether first line should be displayed as link
            /// Defaulted to false
            /// </summary>
            public const string POPUP_CUSTOMIZATION_SECOND_LINE_IS_LINK = "agentPopupCustomizationSecondLineIsLink";
        }
}
