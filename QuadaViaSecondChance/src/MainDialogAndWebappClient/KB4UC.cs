/*
 * Shared declarations for the prompt and update features: enums for prompt client, prompt kind,
 * suspended-process category and prompt policy, plain structs for suspension details and for an
 * update request and reply with their package lists, and two delegate signatures for prompt
 * responses and configuration updates.
 */
using System;

namespace QuadaVia.SecondChance.MainDialogAndWebappClient
{
    public enum PromptClientEnum {
        Native=0,
        Chrome=1
    };

    public enum PromptTypeEnum {
        None=0,
        Unicode=1,
        Reverse=2,
        Unwrapped=3,
        Attachment=4
    };

    public struct SuspensionInfo {
        public String ProcessName;
        public String ParentProcessName;
        public String Url;
        public Int32 ProcessID;
        public Int32 ParentProcID;
        public Int32 ProcessType;
        public UInt64 TimeStamp;
    }//

    public enum SUSPENDED_PROCESS_TYPE {
        SHELLEXEC_URL_TYPE = 0,
        EMAIL_ATTACHMENT_EXEC_URL_TYPE = 1,
        IE_OPENED_ATTACHMENT_EXEC_URL_TYPE = 2,
        OFC_URL_OPENED_IN_IE = 3,
        POWERSHELL_TYPE = 4,
        COMMAND_LINE_TYPE = 5,
        LIBRARY_LOADER_TYPE = 6,
        HTA_TYPE = 7,
        INSTALLER_TYPE = 8,
        NON_EXE_TYPE = 9,
        NON_AUTHORIZED_TYPE = 10,
		OUTLOOK_DOWNLOADED_EXE = 11,
		UNAUTHORIZED_FILE_ACCESS = 12,
		IE_OWA_EXECUTE_URL = 13
	};// enum

    /// <summary>
    /// RpcSettingsAndKb4ucConfigSynchronizer casts the server's ShowPromptOptions number straight
    /// to this enum, so these values must stay equal to the server's numbering.
    /// </summary>
    public enum ShowPromptOptionsEnum
    {
        NONE = 0,
        KNOWN_BAD_ONLY = 1,
        KNOWN_BAD_AND_UNKNOWN = 2,
        ALL_LINKS = 3,
        OBSERVE_ONLY = 4,
    };// enum

    /// <summary>
    /// The lower-case snake_case field names are kept as they stand; any serializer that maps by
    /// field name would emit them as keys.
    /// </summary>
    public struct UpdateRequest {
        public String identifier;
        public String semver;
        public String os_name;
        public String os_arch;
        public String os_version;
        public String installation_token;
        public installed_package[] installed_packages;
    };

    public struct installed_package {
        public String name;
        public String semver;
        public String channel;
    }

    public struct UpdateReply {
        public String identifier;
        public String semver;
        public available_package[] available_packages;
    }
    /// <summary>
    /// Size and both digests are carried as strings, exactly as received; nothing here parses or
    /// checks them.
    /// </summary>
    public struct available_package {
        public String name;
        public String semver;
        public String channel;
        public String url;
        public String md5;
        public String sha256;
        public String size;
        public String filename;
    }

    public delegate void OnPromptResponseEventHandler(Object sender, GenericPromptData genericPromptData, Boolean isContinue);

    public delegate void OnKB4UCConfigUpdatedEventHandler(Object sender, KB4UCConfigUpdatedEventArgs e);
}
