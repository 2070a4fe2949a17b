using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace VelriNo.Web.Models
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XMLSchemaImporter", "0.5.4652.16642")]
    [Serializable]
    [System.Diagnostics.DebuggerStepThroughAttribute]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace="http://dev.ralvivik.com/settings/workflows/dwrequestlite")]
    [XmlRoot(Namespace="http://dev.ralvivik.com/settings/workflows/dwrequestlite", IsNullable=true)]
    public class DialogsData : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string containerNameField;
        
        private string containerDescriptionField;
        
        private System.DateTime creationDateField;
        
        private bool hasFulltextField;
        
        private bool hasVersioningField;
        
        private bool isOriginalFormatField;
        
        private ResultListData searchListField;
        
        private ResultListData resultListField;

        public string ContainerName {
            get {
                return this.containerNameField;
            }
            set {
                this.containerNameField = value;
                this.RaisePropertyChanged("ContainerName");
            }
        }

        public string ContainerDescription {
            get {
                return this.containerDescriptionField;
            }
            set {
                this.containerDescriptionField = value;
                this.RaisePropertyChanged("ContainerDescription");
            }
        }

        [XmlElement(DataType="date")]
        public System.DateTime CreationDate {
            get {
                return this.creationDateField;
            }
            set {
                this.creationDateField = value;
                this.RaisePropertyChanged("CreationDate");
            }
        }

        public bool HasFulltext {
            get {
                return this.hasFulltextField;
            }
            set {
                this.hasFulltextField = value;
                this.RaisePropertyChanged("HasFulltext");
            }
        }

        public bool HasVersioning {
            get {
                return this.hasVersioningField;
            }
            set {
                this.hasVersioningField = value;
                this.RaisePropertyChanged("HasVersioning");
            }
        }

        public bool IsOriginalFormat {
            get {
                return this.isOriginalFormatField;
            }
            set {
                this.isOriginalFormatField = value;
                this.RaisePropertyChanged("IsOriginalFormat");
            }
        }

        public ResultListData SearchList {
            get {
                return this.searchListField;
            }
            set {
                this.searchListField = value;
                this.RaisePropertyChanged("SearchList");
            }
        }

        public ResultListData ResultList {
            get {
                return this.resultListField;
            }
            set {
                this.resultListField = value;
                this.RaisePropertyChanged("ResultList");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("XMLSchemaImporter", "0.5.4652.16642")]
    [Serializable]
    [System.Diagnostics.DebuggerStepThroughAttribute]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace="http://dev.ralvivik.com/settings/workflows/dwrequestlite")]
    [XmlRoot(Namespace="http://dev.ralvivik.com/settings/workflows/dwrequestlite", IsNullable=true)]
    public class ResultListData : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Collections.Generic.List<FieldData> fieldsField;

        [XmlElement("Fields")]
        public System.Collections.Generic.List<FieldData> Fields {
            get {
                return this.fieldsField;
            }
            set {
                this.fieldsField = value;
                this.RaisePropertyChanged("Fields");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("XMLSchemaImporter", "0.5.4652.16642")]
    [Serializable]
    [XmlRoot(Namespace="http://dev.ralvivik.com/settings/interop", IsNullable=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace="http://dev.ralvivik.com/settings/interop")]
    public abstract class SettingsHeader : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.Guid guidField;
        
        private string nameField;

        [XmlAttribute]
        public System.Guid Guid {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
                this.RaisePropertyChanged("Guid");
            }
        }

        [XmlAttribute]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("XMLSchemaImporter", "0.5.4652.16642")]
    [Serializable]
    [XmlType(Namespace="http://dev.ralvivik.com/settings/interop")]
    [XmlRoot(Namespace="http://dev.ralvivik.com/settings/interop", IsNullable=false)]
    public enum DWFieldType {
        
        Text,

        Numeric,
        
        Memo,
        
        Date,
        
        Keyword,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("XMLSchemaImporter", "0.5.4652.16642")]
    [Serializable]
    [XmlType(Namespace="http://dev.ralvivik.com/settings/interop")]
    [XmlRoot(Namespace="http://dev.ralvivik.com/settings/interop", IsNullable=false)]
    public enum DWFileCabinetAnnotationRights {
        
        NEW,
        
        DELETE,
        
        CHANGE,
        
        STAMP,
        
        HIDE_GRAPHICAL_ELEMENT,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("XMLSchemaImporter", "0.5.4652.16642")]
    [Serializable]
    [XmlType(Namespace="http://dev.ralvivik.com/settings/interop")]
    [XmlRoot(Namespace="http://dev.ralvivik.com/settings/interop", IsNullable=false)]
    public enum DWFileCabinetRights {
        
        OWNER,
        
        MODIFY_RIGHTS,
        
        OPERATOR,
        
        EDIT_DIALOGS,
        
        STORE,
        
        APPEND,
        
        SEARCH,
        
        EDIT_INDEX_DATA,
        
        DISPLAY_DOCUMENT,
        
        EDIT_DOCUMENTS,
        
        DELETE_DOCUMENTS,
        
        EXPORT,
        
        APPEND_TO_RO,
        
        MODIFY_RO_DOCUMENT,
        
        ADD_ENTRIES_TO_SLRO_FIELDS,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("XMLSchemaImporter", "0.5.4652.16642")]
    [Serializable]
    [XmlType(Namespace="http://dev.ralvivik.com/settings/interop")]
    [XmlRoot(Namespace="http://dev.ralvivik.com/settings/interop", IsNullable=false)]
    public enum DWFunctionalRights {
        
        SYSTEM_ADMIN,
        
        ORGANIZATION_ADMIN,
        
        FILECABINETS,
        
        USERMANAGEMENT,
        
        WEBCLIENT_MANAGEDIALOGS,
        
        WEBADMIN_MANAGESMARTCONNECT,
        
        WEBADMIN_MANAGEWEBBASKET,
        
        WEBADMIN_MANAGEEMAILALERT,
        
        WEBADMIN_MANAGEMFPWORKFLOW,
        
        WEBADMIN_MANAGEOCRTEMPLATE,
        
        WEBADMIN_MANAGEC2OUTLOOK,
        
        BPW_DESIGNWORKFLOWS,
        
        WEBADMIN_MANAGEPRINTERCONFIG,
        
        WEBADMIN_MANAGEWEBCAPTURECONFIG,
        
        WEBADMIN_MANAGEDWREQUEST,
        
        WEBADMIN_MANAGEINTELLIX,
        
        WEBADMIN_MANAGECONNECTTOMAIL,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("XMLSchemaImporter", "0.5.4652.16642")]
    [Serializable]
    [XmlType(Namespace="http://dev.ralvivik.com/settings/interop")]
    [XmlRoot(Namespace="http://dev.ralvivik.com/settings/interop", IsNullable=false)]
    public enum DWProductTypes {
        
        RalviVikClient,

        CONNECTToRicoh,

        CONNECTToToshiba,
        
        CONNECTToXerox,
        
        CONNECTToSharp,
        
        CONNECTToMOSS,
        
        SmartConnect,
        
        WebInstanceClient,
        
        TaskList,
        
        EmailAlert,
        
        CONNECTToOutlook,
        
        Mobile,
        
        EmailArchivingServer,
        
        SettingsServer,

        PlatformService,
        
        WorkflowManager,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("XMLSchemaImporter", "0.5.4652.16642")]
    [Serializable]
    [XmlType(Namespace="http://dev.ralvivik.com/settings/interop")]
    [XmlRoot(Namespace="http://dev.ralvivik.com/settings/interop", IsNullable=false)]
    public enum DWSystemVariableName {
        
        None,
        
        CurrentUserShortName,
        
        CurrentUserLongName,
        
        CurrentDate,
        
        CurrentDateTime,
        
        CurrentUserEmail,
        
        Clipboard,
        
        ImportDirectoryName,
        
        ImportParentDirectoryName,
        
        FileName,
        
        FileExtension,
        
        FileNameWithExtension,
        
        FileModificationDateTime,
        
        FileCreationDateTime,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("XMLSchemaImporter", "0.5.4652.16642")]
    [Serializable]
    [XmlRoot(Namespace="http://dev.ralvivik.com/settings/interop", IsNullable=false)]
    [XmlType(Namespace="http://dev.ralvivik.com/settings/interop")]
    public enum DocumentSourceType {
        Printer,
        Scanner,
        WebCapture,
    }
}
