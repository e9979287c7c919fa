/*
 * Holds client settings as flat public properties that XmlSerializer maps to and from an XML
 * document whose root element is KB4UCConfig. These cover service and update endpoints, stored
 * auth token strings, a few boolean switches, and display settings: for each element of the Bad
 * and Unk prompt sets, plus the unwinding and attachment prompts, a text, a colour pair, a
 * visibility flag and a URL. The constructor fills every default. FromXmlString lets the
 * serializer build an instance through that constructor and then overwrite it with whatever
 * elements the XML contains. ToXmlString writes the instance back out, and Clone chains the two to
 * make an independent copy.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace QuadaVia.SecondChance.MainDialogAndWebappClient
{
    /// <summary>
    /// XmlRoot fixes the root element name, so FromXmlString rejects any document whose root is not
    /// KB4UCConfig. Serializable only affects runtime serialization and plays no part in the
    /// XmlSerializer path used below.
    /// </summary>
    [XmlRoot("KB4UCConfig")]
    [System.Serializable]
    public class KB4UCConfig
    {
        /// <summary>
        /// XmlSerializer runs this parameterless constructor before it applies the elements it
        /// finds. Any element missing from the input keeps the value set here. For example, an XML
        /// file with no ProductVersion element loads as "0.0.0". DownloadUrl, ClientProxyUrl,
        /// PromptOnInternalHosts and PromptForPhishingTests are not assigned here, so they start as
        /// null, null, false and false.
        /// </summary>
        public KB4UCConfig()
        {
            // Nearly every string starts as string.Empty rather than null, so reading code can use
            // these values without a null check. A null value can still arrive through a setter.
            LicenseKey = string.Empty;
            EndPointId = 0;
            ProductVersion = "0.0.0"; // for back compat
            Channel = string.Empty;
            CTE = false;
            // Host and port are kept as separate strings. Any code that builds an address has to
            // combine them, and nothing here checks that the port is numeric.
            ApiBaseURL = "client.sc.example";
            ApiPort = "5000";
            AuthToken = string.Empty;
            AuthTokenExpiresAt = string.Empty;
            AuthRefreshToken = string.Empty;
            AuthTokenRefreshExpiresAt = string.Empty;
            // The update endpoint has defaults of its own, separate from the API endpoint.
            // Changing ApiBaseURL alone leaves UpdateBaseURL unchanged.
            UpdateBaseURL = "client.sc.example";
            UpdatePort = "5000";
            // Of the top-level switches, AutoUpdate, UseOrion, UnwrapRewriters and
            // UnwrapShorteners default to true; CTE and Anonymize default to false.
            AutoUpdate = true;
            // The Bad* group repeats a five-property pattern (Text, colour pair, Visible, Url) for
            // each element. Keep these initialisers in step with the property list when adding an
            // element.
            BadMessageBannerText = "Second Chance Warning";
            BadMessageBannerFgc = string.Empty;  // same as API Client
            BadMessageBannerBgc = string.Empty;  // same as API Client
            BadMessageBannerVisible = true;
            BadMessageBannerUrl = string.Empty;
            BadMessagePromptText = "This is a known bad URL, are you REALLY sure want to proceed with opening the link below?";
            BadMessagePromptFgc = string.Empty;  // same as API Client
            BadMessagePromptBgc = string.Empty;  // same as API Client
            BadMessagePromptVisible = true;
            BadMessagePromptUrl = string.Empty;
            BadPunycodeText = "This is a dangerous link pretending to be to:";
            BadPunycodeFgc = string.Empty;
            BadPunycodeBgc = string.Empty;
            BadPunycodeVisible = true;
            BadPunycodeUrl = string.Empty;
            BadReversePunycodeText = "This is a dangerous link actually going to:";
            BadReversePunycodeFgc = string.Empty;
            BadReversePunycodeBgc = string.Empty;
            BadReversePunycodeVisible = true;
            BadReversePunycodeUrl = string.Empty;
            BadRememberCheckBoxText = "Remember";
            BadRememberCheckBoxFgc = string.Empty; // same as API Client
            BadRememberCheckBoxBgc = string.Empty; // same as API Client
            // The remember checkbox and info link are the only Bad* elements that start hidden.
            // The info link also starts with empty text.
            BadRememberCheckBoxVisible = false;
            BadRememberCheckBoxUrl = string.Empty;
            BadInfoLinkText = string.Empty;
            BadInfoLinkFgc = string.Empty;
            BadInfoLinkBgc = string.Empty;
            BadInfoLinkVisible = false;
            BadInfoLinkUrl = string.Empty;
            BadAllowButtonText = "Yes";
            // The allow button uses ForeColor/BackColor where its neighbours use Fgc/Bgc. The XML
            // element names follow the property names, so these keys are not interchangeable in a
            // settings document.
            BadAllowButtonForeColor = string.Empty; // same as API Client
            BadAllowButtonBackColor = string.Empty; // same as API Client
            BadAllowButtonVisible = true;
            BadAllowButtonUrl = string.Empty;
            BadTurnBackTimeButtonText = "No";
            BadTurnBackTimeButtonFgc = string.Empty; // same as API Client
            BadTurnBackTimeButtonBgc = string.Empty; // same as API Client
            BadTurnBackTimeButtonVisible = true;
            BadTurnBackTimeButtonUrl = string.Empty;

            // The Unk* block mirrors the Bad* block element by element. It differs only in its
            // default wording, and it shows the same visibility defaults.
            UnkMessageBannerText = "Second Chance Alert";
            UnkMessageBannerFgc = string.Empty; // same as API Client
            UnkMessageBannerBgc = string.Empty; // same as API Client
            UnkMessageBannerVisible = true;
            UnkMessageBannerUrl = string.Empty;
            UnkMessagePromptText = "Do you want to proceed with opening the link below?";
            UnkMessagePromptFgc = string.Empty; // same as API Client
            UnkMessagePromptBgc = string.Empty; // same as API Client
            UnkMessagePromptVisible = true;
            UnkMessagePromptUrl = string.Empty;
            UnkPunycodeText = "This is a potentially dangerous link pretending to be to:";
            UnkPunycodeFgc = string.Empty;
            UnkPunycodeBgc = string.Empty;
            UnkPunycodeVisible = true;
            UnkPunycodeUrl = string.Empty;
            UnkReversePunycodeText = "This is a potentially dangerous link actually going to:";
            UnkReversePunycodeFgc = string.Empty;
            UnkReversePunycodeBgc = string.Empty;
            UnkReversePunycodeVisible = true;
            UnkReversePunycodeUrl = string.Empty;
            UnkRememberCheckBoxText = "Remember";
            UnkRememberCheckBoxFgc = string.Empty; // same as API Client
            UnkRememberCheckBoxBgc = string.Empty; // same as API Client
            UnkRememberCheckBoxVisible = false;
            UnkRememberCheckBoxUrl = string.Empty;
            UnkInfoLinkText = string.Empty;
            UnkInfoLinkFgc = string.Empty;
            UnkInfoLinkBgc = string.Empty;
            UnkInfoLinkVisible = false;
            UnkInfoLinkUrl = string.Empty;
            UnkAllowButtonText = "Yes";
            UnkAllowButtonForeColor = string.Empty; // same as API Client
            UnkAllowButtonBackColor = string.Empty; // same as API Client
            UnkAllowButtonVisible = true;
            UnkAllowButtonUrl = string.Empty;
            UnkTurnBackTimeButtonText = "No";
            UnkTurnBackTimeButtonFgc = string.Empty;
            UnkTurnBackTimeButtonBgc = string.Empty;
            UnkTurnBackTimeButtonVisible = true;
            UnkTurnBackTimeButtonUrl = string.Empty;

            // The unwinding prompt has a single element with the same five-property pattern, not a
            // full banner and button set.
            UnwindingPromptText = "We've decoded this link for you. It actually takes you to:";
            UnwindingPromptFgc = string.Empty; // same as API Client
            UnwindingPromptBgc = string.Empty; // same as API Client
            UnwindingPromptVisible = true;
            UnwindingPromptUrl = string.Empty;

            // Attachment Links
            AttachmentPromptText = "This attachment was downloaded from your email. The link you clicked will take you to:";
            // The attachment prompt follows the same five-property pattern as the unwinding
            // prompt.
            AttachmentPromptFgc = string.Empty; // same as API Client
            AttachmentPromptBgc = string.Empty; // same as API Client
            AttachmentPromptVisible = true;
            AttachmentPromptUrl = string.Empty;

            Anonymize = false;
            UseOrion = true;
            UnwrapRewriters = true;
            UnwrapShorteners = true;
            // An empty SettingsEtag is the starting value before any tag has been stored.
            SettingsEtag = string.Empty;
            // The enum default is stored through its int backing property. ShowPromptOptionEnum
            // reads back NONE on a fresh instance.
            ShowPromptOption = (int)ShowPromptOptionsEnum.NONE;
        }

        [XmlElement("Channel", DataType = "string")]
        public string Channel { get; set; } // Publish channel to use

        [XmlElement("CTE", DataType = "boolean")]
        public bool CTE { get; set; } // Train Mode

        [XmlElement("ApiBaseURL", DataType = "string")]
        public string ApiBaseURL { get; set; } // domain name

        [XmlElement("ApiPort", DataType = "string")]
        public string ApiPort { get; set; } // port number

        [XmlElement("AutoUpdate", DataType = "boolean")]
        public bool AutoUpdate { get; set; } // auto update client

        /// <summary>
        /// Token values and their expiry times are all stored as plain strings. This class does no
        /// parsing or expiry checking on them.
        /// </summary>
        [XmlElement("AuthToken", DataType = "string")]
        public string AuthToken { get; set; }

        [XmlElement("AuthTokenExpiresAt", DataType = "string")]
        public string AuthTokenExpiresAt { get; set; }

        [XmlElement("AuthRefreshToken", DataType = "string")]
        public string AuthRefreshToken { get; set; }

        [XmlElement("AuthTokenRefreshExpiresAt", DataType = "string")]
        public string AuthTokenRefreshExpiresAt { get; set; }

        [XmlElement("UpdateBaseURL", DataType = "string")]
        public string UpdateBaseURL { get; set; }

        [XmlElement("UpdatePort", DataType = "string")]
        public string UpdatePort { get; set; }

        [XmlElement("BadMessageBannerText", DataType = "string")]
        public string BadMessageBannerText { get; set; }

        [XmlElement("BadMessageBannerFgc", DataType = "string")]
        public string BadMessageBannerFgc { get; set; }

        [XmlElement("BadMessageBannerBgc", DataType = "string")]
        public string BadMessageBannerBgc { get; set; }

        [XmlElement("BadMessageBannerVisible", DataType = "boolean")]
        public bool BadMessageBannerVisible { get; set; }

        [XmlElement("BadMessageBannerUrl", DataType = "string")]
        public string BadMessageBannerUrl { get; set; }

        [XmlElement("BadMessagePromptText", DataType = "string")]
        public string BadMessagePromptText { get; set; }

        [XmlElement("BadMessagePromptFgc", DataType = "string")]
        public string BadMessagePromptFgc { get; set; }

        [XmlElement("BadMessagePromptBgc", DataType = "string")]
        public string BadMessagePromptBgc { get; set; }

        [XmlElement("BadMessagePromptVisible", DataType = "boolean")]
        public bool BadMessagePromptVisible { get; set; }

        [XmlElement("BadMessagePromptUrl", DataType = "string")]
        public string BadMessagePromptUrl { get; set; }

        [XmlElement("BadPunycodeText", DataType = "string")]
        public string BadPunycodeText { get; set; }

        [XmlElement("BadPunycodeFgc", DataType = "string")]
        public string BadPunycodeFgc { get; set; }

        [XmlElement("BadPunycodeBgc", DataType = "string")]
        public string BadPunycodeBgc { get; set; }

        [XmlElement("BadPunycodeVisible", DataType = "boolean")]
        public bool BadPunycodeVisible { get; set; }

        [XmlElement("BadPunycodeUrl", DataType = "string")]
        public string BadPunycodeUrl { get; set; }

        [XmlElement("BadReversePunycodeText", DataType = "string")]
        public string BadReversePunycodeText { get; set; }

        [XmlElement("BadReversePunycodeFgc", DataType = "string")]
        public string BadReversePunycodeFgc { get; set; }

        [XmlElement("BadReversePunycodeBgc", DataType = "string")]
        public string BadReversePunycodeBgc { get; set; }

        [XmlElement("BadReversePunycodeVisible", DataType = "boolean")]
        public bool BadReversePunycodeVisible { get; set; }

        [XmlElement("BadReversePunycodeUrl", DataType = "string")]
        public string BadReversePunycodeUrl { get; set; }

        [XmlElement("BadRememberCheckBoxText", DataType = "string")]
        public string BadRememberCheckBoxText { get; set; }

        [XmlElement("BadRememberCheckBoxFgc", DataType = "string")]
        public string BadRememberCheckBoxFgc { get; set; }

        [XmlElement("BadRememberCheckBoxBgc", DataType = "string")]
        public string BadRememberCheckBoxBgc { get; set; }

        [XmlElement("BadRememberCheckBoxVisible", DataType = "boolean")]
        public bool BadRememberCheckBoxVisible { get; set; }

        [XmlElement("BadRememberCheckBoxUrl", DataType = "string")]
        public string BadRememberCheckBoxUrl { get; set; }

        [XmlElement("BadInfoLinkText", DataType = "string")]
        public string BadInfoLinkText { get; set; }

        [XmlElement("BadInfoLinkFgc", DataType = "string")]
        public string BadInfoLinkFgc { get; set; }

        [XmlElement("BadInfoLinkBgc", DataType = "string")]
        public string BadInfoLinkBgc { get; set; }

        [XmlElement("BadInfoLinkVisible", DataType = "boolean")]
        public bool BadInfoLinkVisible { get; set; }

        [XmlElement("BadInfoLinkUrl", DataType = "string")]
        public string BadInfoLinkUrl { get; set; }

        [XmlElement("BadAllowButtonText", DataType = "string")]
        public string BadAllowButtonText { get; set; }

        [XmlElement("BadAllowButtonForeColor", DataType = "string")]
        public string BadAllowButtonForeColor { get; set; }

        [XmlElement("BadAllowButtonBackColor", DataType = "string")]
        public string BadAllowButtonBackColor { get; set; }

        [XmlElement("BadAllowButtonVisible", DataType = "boolean")]
        public bool BadAllowButtonVisible { get; set; }

        [XmlElement("BadAllowButtonUrl", DataType = "string")]
        public string BadAllowButtonUrl { get; set; }

        [XmlElement("BadTurnBackTimeButtonText", DataType = "string")]
        public string BadTurnBackTimeButtonText { get; set; }

        [XmlElement("BadTurnBackTimeButtonFgc", DataType = "string")]
        public string BadTurnBackTimeButtonFgc { get; set; }

        [XmlElement("BadTurnBackTimeButtonBgc", DataType = "string")]
        public string BadTurnBackTimeButtonBgc { get; set; }

        [XmlElement("BadTurnBackTimeButtonVisible", DataType = "boolean")]
        public bool BadTurnBackTimeButtonVisible { get; set; }

        [XmlElement("BadTurnBackTimeButtonUrl", DataType = "string")]
        public string BadTurnBackTimeButtonUrl { get; set; }

        [XmlElement("UnkMessageBannerText", DataType = "string")]
        public string UnkMessageBannerText { get; set; }

        [XmlElement("UnkMessageBannerFgc", DataType = "string")]
        public string UnkMessageBannerFgc { get; set; }

        [XmlElement("UnkMessageBannerBgc", DataType = "string")]
        public string UnkMessageBannerBgc { get; set; }

        [XmlElement("UnkMessageBannerVisible", DataType = "boolean")]
        public bool UnkMessageBannerVisible { get; set; }

        [XmlElement("UnkMessageBannerUrl", DataType = "string")]
        public string UnkMessageBannerUrl { get; set; }

        [XmlElement("UnkMessagePromptText", DataType = "string")]
        public string UnkMessagePromptText { get; set; }

        [XmlElement("UnkMessagePromptFgc", DataType = "string")]
        public string UnkMessagePromptFgc { get; set; }

        [XmlElement("UnkMessagePromptBgc", DataType = "string")]
        public string UnkMessagePromptBgc { get; set; }

        [XmlElement("UnkMessagePromptVisible", DataType = "boolean")]
        public bool UnkMessagePromptVisible { get; set; }

        [XmlElement("UnkMessagePromptUrl", DataType = "string")]
        public string UnkMessagePromptUrl { get; set; }

        [XmlElement("UnkPunycodeText", DataType = "string")]
        public string UnkPunycodeText { get; set; }

        [XmlElement("UnkPunycodeFgc", DataType = "string")]
        public string UnkPunycodeFgc { get; set; }

        [XmlElement("UnkPunycodeBgc", DataType = "string")]
        public string UnkPunycodeBgc { get; set; }

        [XmlElement("UnkPunycodeVisible", DataType = "boolean")]
        public bool UnkPunycodeVisible { get; set; }

        [XmlElement("UnkPunycodeUrl", DataType = "string")]
        public string UnkPunycodeUrl { get; set; }

        [XmlElement("UnkReversePunycodeText", DataType = "string")]
        public string UnkReversePunycodeText { get; set; }

        [XmlElement("UnkReversePunycodeFgc", DataType = "string")]
        public string UnkReversePunycodeFgc { get; set; }

        [XmlElement("UnkReversePunycodeBgc", DataType = "string")]
        public string UnkReversePunycodeBgc { get; set; }

        [XmlElement("UnkReversePunycodeVisible", DataType = "boolean")]
        public bool UnkReversePunycodeVisible { get; set; }

        [XmlElement("UnkReversePunycodeUrl", DataType = "string")]
        public string UnkReversePunycodeUrl { get; set; }

        [XmlElement("UnkRememberCheckBoxText", DataType = "string")]
        public string UnkRememberCheckBoxText { get; set; }

        [XmlElement("UnkRememberCheckBoxFgc", DataType = "string")]
        public string UnkRememberCheckBoxFgc { get; set; }

        [XmlElement("UnkRememberCheckBoxBgc", DataType = "string")]
        public string UnkRememberCheckBoxBgc { get; set; }

        [XmlElement("UnkRememberCheckBoxVisible", DataType = "boolean")]
        public bool UnkRememberCheckBoxVisible { get; set; }

        [XmlElement("UnkRememberCheckBoxUrl", DataType = "string")]
        public string UnkRememberCheckBoxUrl { get; set; }

        [XmlElement("UnkInfoLinkText", DataType = "string")]
        public string UnkInfoLinkText { get; set; }

        [XmlElement("UnkInfoLinkFgc", DataType = "string")]
        public string UnkInfoLinkFgc { get; set; }

        [XmlElement("UnkInfoLinkBgc", DataType = "string")]
        public string UnkInfoLinkBgc { get; set; }

        [XmlElement("UnkInfoLinkVisible", DataType = "boolean")]
        public bool UnkInfoLinkVisible { get; set; }

        [XmlElement("UnkInfoLinkUrl", DataType = "string")]
        public string UnkInfoLinkUrl { get; set; }

        [XmlElement("UnkAllowButtonText", DataType = "string")]
        public string UnkAllowButtonText { get; set; }

        [XmlElement("UnkAllowButtonForeColor", DataType = "string")]
        public string UnkAllowButtonForeColor { get; set; }

        [XmlElement("UnkAllowButtonBackColor", DataType = "string")]
        public string UnkAllowButtonBackColor { get; set; }

        [XmlElement("UnkAllowButtonVisible", DataType = "boolean")]
        public bool UnkAllowButtonVisible { get; set; }

        [XmlElement("UnkAllowButtonUrl", DataType = "string")]
        public string UnkAllowButtonUrl { get; set; }

        [XmlElement("UnkTurnBackTimeButtonText", DataType = "string")]
        public string UnkTurnBackTimeButtonText { get; set; }

        [XmlElement("UnkTurnBackTimeButtonFgc", DataType = "string")]
        public string UnkTurnBackTimeButtonFgc { get; set; }

        [XmlElement("UnkTurnBackTimeButtonBgc", DataType = "string")]
        public string UnkTurnBackTimeButtonBgc { get; set; }

        [XmlElement("UnkTurnBackTimeButtonVisible", DataType = "boolean")]
        public bool UnkTurnBackTimeButtonVisible { get; set; }

        [XmlElement("UnkTurnBackTimeButtonUrl", DataType = "string")]
        public string UnkTurnBackTimeButtonUrl { get; set; }

        [XmlElement("UnwindingPromptText", DataType = "string")]
        public string UnwindingPromptText { get; set; }

        [XmlElement("UnwindingPromptFgc", DataType = "string")]
        public string UnwindingPromptFgc { get; set; }

        [XmlElement("UnwindingPromptBgc", DataType = "string")]
        public string UnwindingPromptBgc { get; set; }

        [XmlElement("UnwindingPromptVisible", DataType = "boolean")]
        public bool UnwindingPromptVisible { get; set; }

        [XmlElement("UnwindingPromptUrl", DataType = "string")]
        public string UnwindingPromptUrl { get; set; }

        [XmlElement("AttachmentPromptText", DataType = "string")]
        public string AttachmentPromptText { get; set; }

        [XmlElement("AttachmentPromptFgc", DataType = "string")]
        public string AttachmentPromptFgc { get; set; }

        [XmlElement("AttachmentPromptBgc", DataType = "string")]
        public string AttachmentPromptBgc { get; set; }

        [XmlElement("AttachmentPromptVisible", DataType = "boolean")]
        public bool AttachmentPromptVisible { get; set; }

        [XmlElement("AttachmentPromptUrl", DataType = "string")]
        public string AttachmentPromptUrl { get; set; }

        [XmlElement("SettingsEtag", DataType = "string")]
        public string SettingsEtag { get; set; }

        /// <summary>
        /// This is an int backing store for ShowPromptOptionEnum. Code outside the class reaches
        /// the value only through that enum property.
        /// </summary>
        [XmlElement("ShowPromptOption", DataType = "integer")]
        private int ShowPromptOption { get; set; }

        /// <summary>
        /// The XML element name differs from the property name. Renaming the property leaves the
        /// stored key PromptForInternalUrls unchanged, while changing the attribute would stop
        /// existing documents from loading this value.
        /// </summary>
        [XmlElement("PromptForInternalUrls", DataType = "boolean")]
        public bool PromptOnInternalHosts { get; set; } // Whether to prompt for internal urls

        /// <summary>
        /// Here too the element name PromptForKB4PhishingUrls, not the property name, is what
        /// appears in the XML. It must be kept to read existing documents.
        /// </summary>
        [XmlElement("PromptForKB4PhishingUrls", DataType = "boolean")]
        public bool PromptForPhishingTests { get; set; } // Whether to prompt for DALNOLIX unique urls

        [XmlElement("UnwrapRewriters", DataType = "boolean")]
        public bool UnwrapRewriters { get; set; } // Whether to Analyze URL-rewriter links

        [XmlElement("UnwrapShorteners", DataType = "boolean")]
        public bool UnwrapShorteners { get; set; } // Whether to call the URL Shortener API

        [XmlElement("Anonymize", DataType = "boolean")]
        public bool Anonymize { get; set; } // Whether to anonymize the URLs

        [XmlElement("UseOrion", DataType = "boolean")]
        public bool UseOrion { get; set; } // Whether to send urls for Orion to evaluate

        /// <summary>
        /// This property is not initialised in the constructor and stays null unless the XML or a
        /// caller sets it. XmlSerializer omits a null string element when writing, so ToXmlString
        /// leaves it out entirely.
        /// </summary>
        [XmlElement("DownloadUrl", DataType = "string")]
        public string DownloadUrl { get; set; }

        /// <summary>
        /// ClientProxyUrl is also null by default, and so is likewise absent from ToXmlString
        /// output until it is set.
        /// </summary>
        [XmlElement("ClientProxyUrl", DataType = "string")]
        public string ClientProxyUrl { get; set; }

        [XmlElement("LicenseKey", DataType = "string")]
        public string LicenseKey { get; set; }

        /// <summary>
        /// unsignedInt matches the uint type, so a negative or non-numeric value in the XML makes
        /// deserialization fail rather than wrap.
        /// </summary>
        [XmlElement("EndPointId", DataType = "unsignedInt")]
        public uint EndPointId { get; set; }

        /// <summary>
        /// The constructor defaults this to "0.0.0", which applies whenever the element is absent
        /// from the XML being loaded.
        /// </summary>
        [XmlElement("ProductVersion", DataType = "string")]
        public string ProductVersion { get; set; }

        /// <summary>
        /// This is an enum view over the int backing store. Both directions are plain casts with no
        /// range check.
        /// </summary>
        public ShowPromptOptionsEnum ShowPromptOptionEnum
        {
            // Casting an int that matches no ShowPromptOptionsEnum member still succeeds. The
            // result is an unnamed enum value, which a switch over named members will not match.
            get => (ShowPromptOptionsEnum)ShowPromptOption;
            // The setter stores the enum's underlying number, so any value assigned here, named or
            // not, round-trips unchanged through the getter.
            set => ShowPromptOption = (int)value;
        }

        /// <summary>
        /// This builds a new instance from XML text. It throws on null input from the StringReader
        /// constructor. It also throws on malformed XML, on a wrong root element, or on a value
        /// that does not fit its property's type, and it never returns a partly filled object.
        /// </summary>
        public static KB4UCConfig FromXmlString(string xmlStr)
        {
            // The null start value is never returned. Either Deserialize assigns the result or an
            // exception leaves the method.
            KB4UCConfig result = null;

            // Prohibit makes the reader throw as soon as the input contains a DOCTYPE declaration.
            // The null XmlResolver stops it from fetching any external resource the document
            // refers to.
            using (StringReader srit = new StringReader(xmlStr))
            using (XmlReader reader = XmlReader.Create(srit, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
            {
                // A serializer is created per call for the KB4UCConfig type. The same type must be
                // used in ToXmlString so that element names line up in both directions.
                var serializer = new XmlSerializer(typeof(KB4UCConfig));
                // Deserialize invokes the parameterless constructor and then sets only the
                // properties whose elements are present. Defaults fill the gaps. Unknown elements
                // are skipped, so extra keys in the input do not cause a failure.
                result = (KB4UCConfig) serializer.Deserialize(reader);
            }

            return result;
        }

        /// <summary>
        /// This copies through a full XML round trip, so the clone shares no references with the
        /// source. Only what ToXmlString writes out is carried across; anything left out of the
        /// output comes back at its constructor default.
        /// </summary>
        public KB4UCConfig Clone()
        {
            // If ToXmlString produced XML that FromXmlString could not read, the exception would
            // surface here as a failed clone.
            var result = KB4UCConfig.FromXmlString(ToXmlString());
            return result;
        }

        /// <summary>
        /// This serializes the current instance to an XML string that FromXmlString can read back.
        /// </summary>
        public string ToXmlString()
        {
            // Mapping the empty prefix to the empty namespace stops XmlSerializer from adding its
            // default xsi and xsd namespace declarations to the root element. The result is a
            // plain KB4UCConfig root.
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);

            string resultXml = string.Empty;
            // A StringWriter reports UTF-16 as its encoding, so the XML declaration in the output
            // names utf-16. FromXmlString reads from a string, so that declaration has no effect
            // on the round trip.
            using (StringWriter sw = new StringWriter())
            {
                var serializer = new XmlSerializer(typeof(KB4UCConfig));
                // The namespaces object is passed here so that the bare root set up above is the
                // one actually written.
                serializer.Serialize(sw, this, namespaces);
                // ToString is called inside the using block, before the writer is disposed, so the
                // whole serialized text is captured.
                resultXml = sw.ToString();
            }

            return resultXml;
        }
    }
}
