#pragma warning disable 1591

namespace melmenex.acpsharp.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("melmenex.acpsharp.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ACP_ERR_AUTH_CONTINUE {
            get {
                return ResourceManager.GetString("ACP_ERR_AUTH_CONTINUE", resourceCulture);
            }
        }
        
        public static string ACP_ERR_CMP_ALREADY_REGISTER {
            get {
                return ResourceManager.GetString("ACP_ERR_CMP_ALREADY_REGISTER", resourceCulture);
            }
        }
        
        public static string ACP_ERR_CMP_CHANNEL_NOTCONN {
            get {
                return ResourceManager.GetString("ACP_ERR_CMP_CHANNEL_NOTCONN", resourceCulture);
            }
        }
        
        public static string ACP_ERR_CMP_CONN_ACPSERVER_TIMEOUT {
            get {
                return ResourceManager.GetString("ACP_ERR_CMP_CONN_ACPSERVER_TIMEOUT", resourceCulture);
            }
        }
        
        public static string ACP_ERR_CMP_NAME_ILLEGAL {
            get {
                return ResourceManager.GetString("ACP_ERR_CMP_NAME_ILLEGAL", resourceCulture);
            }
        }
        
        public static string ACP_ERR_CMP_OFFLINE {
            get {
                return ResourceManager.GetString("ACP_ERR_CMP_OFFLINE", resourceCulture);
            }
        }
        
        public static string ACP_ERR_CMP_UNREGISTER {
            get {
                return ResourceManager.GetString("ACP_ERR_CMP_UNREGISTER", resourceCulture);
            }
        }
        
        public static string ACP_ERR_CONN_LOST {
            get {
                return ResourceManager.GetString("ACP_ERR_CONN_LOST", resourceCulture);
            }
        }
        
        public static string ACP_ERR_CONN_PENDING {
            get {
                return ResourceManager.GetString("ACP_ERR_CONN_PENDING", resourceCulture);
            }
        }
        
        public static string ACP_ERR_CONN_REFUSED {
            get {
                return ResourceManager.GetString("ACP_ERR_CONN_REFUSED", resourceCulture);
            }
        }
        
        public static string ACP_ERR_CONN_SUCCESS {
            get {
                return ResourceManager.GetString("ACP_ERR_CONN_SUCCESS", resourceCulture);
            }
        }
        
        public static string ACP_ERR_CONN_TIMEOUT {
            get {
                return ResourceManager.GetString("ACP_ERR_CONN_TIMEOUT", resourceCulture);
            }
        }
        
        public static string ACP_ERR_DATAPACKAGE_TOO_LONG {
            get {
                return ResourceManager.GetString("ACP_ERR_DATAPACKAGE_TOO_LONG", resourceCulture);
            }
        }
        
        public static string ACP_ERR_DATAPACKAGE_TOO_SMALL {
            get {
                return ResourceManager.GetString("ACP_ERR_DATAPACKAGE_TOO_SMALL", resourceCulture);
            }
        }
        
        public static string ACP_ERR_DESERIALIZED {
            get {
                return ResourceManager.GetString("ACP_ERR_DESERIALIZED", resourceCulture);
            }
        }
        
        public static string ACP_ERR_FILESYSTEM_CREATEFILE_FAIL {
            get {
                return ResourceManager.GetString("ACP_ERR_FILESYSTEM_CREATEFILE_FAIL", resourceCulture);
            }
        }
        
        public static string ACP_ERR_FILESYSTEM_FILE_NO_EXIST {
            get {
                return ResourceManager.GetString("ACP_ERR_FILESYSTEM_FILE_NO_EXIST", resourceCulture);
            }
        }
        
        public static string ACP_ERR_FILESYSTEM_FILEOPEN_FAIL {
            get {
                return ResourceManager.GetString("ACP_ERR_FILESYSTEM_FILEOPEN_FAIL", resourceCulture);
            }
        }
        
        public static string ACP_ERR_FILESYSTEM_FILEREAD_FAIL {
            get {
                return ResourceManager.GetString("ACP_ERR_FILESYSTEM_FILEREAD_FAIL", resourceCulture);
            }
        }
        
        public static string ACP_ERR_FILESYSTEM_FILEWRITE_FAIL {
            get {
                return ResourceManager.GetString("ACP_ERR_FILESYSTEM_FILEWRITE_FAIL", resourceCulture);
            }
        }
        
        public static string ACP_ERR_FILESYSTEM_INVAILD_HANDLER {
            get {
                return ResourceManager.GetString("ACP_ERR_FILESYSTEM_INVAILD_HANDLER", resourceCulture);
            }
        }
        
        public static string ACP_ERR_FILESYSTEM_TRANSFER_FAULT {
            get {
                return ResourceManager.GetString("ACP_ERR_FILESYSTEM_TRANSFER_FAULT", resourceCulture);
            }
        }
        
        public static string ACP_ERR_HEADER_LEN_NOT_MATCH {
            get {
                return ResourceManager.GetString("ACP_ERR_HEADER_LEN_NOT_MATCH", resourceCulture);
            }
        }
        
        public static string ACP_ERR_HOSTUNREACHABLE {
            get {
                return ResourceManager.GetString("ACP_ERR_HOSTUNREACHABLE", resourceCulture);
            }
        }
        
        public static string ACP_ERR_ILLEGAL_PARAM {
            get {
                return ResourceManager.GetString("ACP_ERR_ILLEGAL_PARAM", resourceCulture);
            }
        }
        
        public static string ACP_ERR_INIT_RESOURCE_ERROR {
            get {
                return ResourceManager.GetString("ACP_ERR_INIT_RESOURCE_ERROR", resourceCulture);
            }
        }
        
        public static string ACP_ERR_INVAILD_BUFF_LENGTH {
            get {
                return ResourceManager.GetString("ACP_ERR_INVAILD_BUFF_LENGTH", resourceCulture);
            }
        }
        
        public static string ACP_ERR_INVAILD_CLIENT_ID {
            get {
                return ResourceManager.GetString("ACP_ERR_INVAILD_CLIENT_ID", resourceCulture);
            }
        }
        
        public static string ACP_ERR_INVAILD_DATAPACKAGE_LEN {
            get {
                return ResourceManager.GetString("ACP_ERR_INVAILD_DATAPACKAGE_LEN", resourceCulture);
            }
        }
        
        public static string ACP_ERR_INVAILD_HANDLER {
            get {
                return ResourceManager.GetString("ACP_ERR_INVAILD_HANDLER", resourceCulture);
            }
        }
        
        public static string ACP_ERR_INVAILD_IDGROUP {
            get {
                return ResourceManager.GetString("ACP_ERR_INVAILD_IDGROUP", resourceCulture);
            }
        }
        
        public static string ACP_ERR_INVAILD_IDOFFSET {
            get {
                return ResourceManager.GetString("ACP_ERR_INVAILD_IDOFFSET", resourceCulture);
            }
        }
        
        public static string ACP_ERR_INVAILD_INPUT_PARAM {
            get {
                return ResourceManager.GetString("ACP_ERR_INVAILD_INPUT_PARAM", resourceCulture);
            }
        }
        
        public static string ACP_ERR_INVAILD_IVSHM_GROUP {
            get {
                return ResourceManager.GetString("ACP_ERR_INVAILD_IVSHM_GROUP", resourceCulture);
            }
        }
        
        public static string ACP_ERR_INVAILD_IVSHM_SEND_HANDLE {
            get {
                return ResourceManager.GetString("ACP_ERR_INVAILD_IVSHM_SEND_HANDLE", resourceCulture);
            }
        }
        
        public static string ACP_ERR_INVAILD_NETADAPTER {
            get {
                return ResourceManager.GetString("ACP_ERR_INVAILD_NETADAPTER", resourceCulture);
            }
        }
        
        public static string ACP_ERR_INVAILD_PORT {
            get {
                return ResourceManager.GetString("ACP_ERR_INVAILD_PORT", resourceCulture);
            }
        }
        
        public static string ACP_ERR_INVAILD_PORT_RANGE {
            get {
                return ResourceManager.GetString("ACP_ERR_INVAILD_PORT_RANGE", resourceCulture);
            }
        }
        
        public static string ACP_ERR_INVAILD_REQ_CMD {
            get {
                return ResourceManager.GetString("ACP_ERR_INVAILD_REQ_CMD", resourceCulture);
            }
        }
        
        public static string ACP_ERR_INVAILD_REQ_PORT {
            get {
                return ResourceManager.GetString("ACP_ERR_INVAILD_REQ_PORT", resourceCulture);
            }
        }
        
        public static string ACP_ERR_INVALID_ACPDEVICEID {
            get {
                return ResourceManager.GetString("ACP_ERR_INVALID_ACPDEVICEID", resourceCulture);
            }
        }
        
        public static string ACP_ERR_IVSHM_NOT_INIT {
            get {
                return ResourceManager.GetString("ACP_ERR_IVSHM_NOT_INIT", resourceCulture);
            }
        }
        
        public static string ACP_ERR_IVSHM_SEND_TIMEOUT {
            get {
                return ResourceManager.GetString("ACP_ERR_IVSHM_SEND_TIMEOUT", resourceCulture);
            }
        }
        
        public static string ACP_ERR_MESSAGE_TIMEOUT {
            get {
                return ResourceManager.GetString("ACP_ERR_MESSAGE_TIMEOUT", resourceCulture);
            }
        }
        
        public static string ACP_ERR_MESSAGEID_NOT_MACTH {
            get {
                return ResourceManager.GetString("ACP_ERR_MESSAGEID_NOT_MACTH", resourceCulture);
            }
        }
        
        public static string ACP_ERR_NO_CONN {
            get {
                return ResourceManager.GetString("ACP_ERR_NO_CONN", resourceCulture);
            }
        }
        
        public static string ACP_ERR_NO_CONN_ESTABLISHED {
            get {
                return ResourceManager.GetString("ACP_ERR_NO_CONN_ESTABLISHED", resourceCulture);
            }
        }
        
        public static string ACP_ERR_NO_DISK_SPACE {
            get {
                return ResourceManager.GetString("ACP_ERR_NO_DISK_SPACE", resourceCulture);
            }
        }
        
        public static string ACP_ERR_NOMEMORY {
            get {
                return ResourceManager.GetString("ACP_ERR_NOMEMORY", resourceCulture);
            }
        }
        
        public static string ACP_ERR_NONSUPPORT_CONNPROTOCOL {
            get {
                return ResourceManager.GetString("ACP_ERR_NONSUPPORT_CONNPROTOCOL", resourceCulture);
            }
        }
        
        public static string ACP_ERR_NOT_EXIST_VAILD_REQUEST {
            get {
                return ResourceManager.GetString("ACP_ERR_NOT_EXIST_VAILD_REQUEST", resourceCulture);
            }
        }
        
        public static string ACP_ERR_PORT_ALREADY_REGISTER {
            get {
                return ResourceManager.GetString("ACP_ERR_PORT_ALREADY_REGISTER", resourceCulture);
            }
        }
        
        public static string ACP_ERR_PORT_UNREGISTER {
            get {
                return ResourceManager.GetString("ACP_ERR_PORT_UNREGISTER", resourceCulture);
            }
        }
        
        public static string ACP_ERR_SEND_ERROR {
            get {
                return ResourceManager.GetString("ACP_ERR_SEND_ERROR", resourceCulture);
            }
        }
        
        public static string ACP_ERR_SEND_TIMEOUT {
            get {
                return ResourceManager.GetString("ACP_ERR_SEND_TIMEOUT", resourceCulture);
            }
        }
        
        public static string ACP_ERR_SERIALIZED {
            get {
                return ResourceManager.GetString("ACP_ERR_SERIALIZED", resourceCulture);
            }
        }
        
        public static string ACP_ERR_SERVER_NOT_RUNING {
            get {
                return ResourceManager.GetString("ACP_ERR_SERVER_NOT_RUNING", resourceCulture);
            }
        }
        
        public static string ACP_ERR_SERVER_OFFLINE {
            get {
                return ResourceManager.GetString("ACP_ERR_SERVER_OFFLINE", resourceCulture);
            }
        }
        
        public static string ACP_ERR_SHM_CLIENT_LIMIT_EXCEEDED {
            get {
                return ResourceManager.GetString("ACP_ERR_SHM_CLIENT_LIMIT_EXCEEDED", resourceCulture);
            }
        }
        
        public static string ACP_ERR_SUCCESS {
            get {
                return ResourceManager.GetString("ACP_ERR_SUCCESS", resourceCulture);
            }
        }
        
        public static string ACP_ERR_UNKNOWN_CMDID {
            get {
                return ResourceManager.GetString("ACP_ERR_UNKNOWN_CMDID", resourceCulture);
            }
        }
        
        public static string ACP_ERR_UNKNOWN_CONNTYPE {
            get {
                return ResourceManager.GetString("ACP_ERR_UNKNOWN_CONNTYPE", resourceCulture);
            }
        }
        
        public static string ACP_ERR_UNKNOWN_TOPIC {
            get {
                return ResourceManager.GetString("ACP_ERR_UNKNOWN_TOPIC", resourceCulture);
            }
        }
        
        public static string ACP_ERR_UNSUPPORT_CALL {
            get {
                return ResourceManager.GetString("ACP_ERR_UNSUPPORT_CALL", resourceCulture);
            }
        }
        
        public static string ArrayDimensionOutOfRange {
            get {
                return ResourceManager.GetString("ArrayDimensionOutOfRange", resourceCulture);
            }
        }
        
        public static string ERR_INPUT_DATA_EMPTY {
            get {
                return ResourceManager.GetString("ERR_INPUT_DATA_EMPTY", resourceCulture);
            }
        }
        
        public static string ERR_RECEIVE_DATA_FAILED {
            get {
                return ResourceManager.GetString("ERR_RECEIVE_DATA_FAILED", resourceCulture);
            }
        }
        
        public static string NotSupportConnectionMode {
            get {
                return ResourceManager.GetString("NotSupportConnectionMode", resourceCulture);
            }
        }
        
        public static string NotSupportPublishSubscribe {
            get {
                return ResourceManager.GetString("NotSupportPublishSubscribe", resourceCulture);
            }
        }
        
        public static string NotSupportVariableSubscription {
            get {
                return ResourceManager.GetString("NotSupportVariableSubscription", resourceCulture);
            }
        }
        
        public static string OutOfStringLength {
            get {
                return ResourceManager.GetString("OutOfStringLength", resourceCulture);
            }
        }
        
        public static string TypeLengthNotEqualDataLength {
            get {
                return ResourceManager.GetString("TypeLengthNotEqualDataLength", resourceCulture);
            }
        }
        
        public static string UnknownErrorCode {
            get {
                return ResourceManager.GetString("UnknownErrorCode", resourceCulture);
            }
        }
    }
}
