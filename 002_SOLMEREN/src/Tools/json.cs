using System;
using System.Xml.Serialization;

namespace Tools
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlRootAttribute("tiripPackage", Namespace = "", IsNullable = false)]
    public class tiripPackageType
    {

        private identityType identityField;

        private controlType[] contentControlField;

        private paramListType[] routerSessionField;

        private subPackageType[] businessContentField;

        private returnStateType returnStateField;

        private string versionField;

        public identityType identity
        {
            get
            {
                return this.identityField;
            }
            set
            {
                this.identityField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("control", IsNullable = false)]
        public controlType[] contentControl
        {
            get
            {
                return this.contentControlField;
            }
            set
            {
                this.contentControlField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("paramList", IsNullable = false)]
        public paramListType[] routerSession
        {
            get
            {
                return this.routerSessionField;
            }
            set
            {
                this.routerSessionField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("subPackage", IsNullable = false)]
        public subPackageType[] businessContent
        {
            get
            {
                return this.businessContentField;
            }
            set
            {
                this.businessContentField = value;
            }
        }

        public returnStateType returnState
        {
            get
            {
                return this.returnStateField;
            }
            set
            {
                this.returnStateField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.1432")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class identityType
    {

        private string serviceIdField;

        private string channelIdField;

        private string passwordField;

        public string serviceId
        {
            get
            {
                return this.serviceIdField;
            }
            set
            {
                this.serviceIdField = value;
            }
        }

        public string channelId
        {
            get
            {
                return this.channelIdField;
            }
            set
            {
                this.channelIdField = value;
            }
        }

        public string password
        {
            get
            {
                return this.passwordField;
            }
            set
            {
                this.passwordField = value;
            }
        }
    }
}
