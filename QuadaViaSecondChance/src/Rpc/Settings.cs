/*
 * Defines a protocol buffers settings message on the Google.Protobuf runtime. It holds eighteen
 * optional Component messages, grouped under bad, unk, unwinding and attachment names, each
 * carrying text, two colour strings, a visibility flag and a URL. It also holds a ShowPromptOption
 * value, an optional ClientProxy with URL and port strings, and six boolean flags. Bytes are
 * produced by WriteTo, which has the library call InternalWriteTo, and read through Parser or
 * MergeFrom, which drive InternalMergeFrom; CalculateSize must agree byte for byte with what
 * InternalWriteTo writes. Fields at their default (null, empty, false, None) are not written,
 * hashed or merged, and unrecognised tags are kept per instance and carried through copy,
 * equality, merge and write.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QuadaVia.SecondChance.Rpc {

  public sealed partial class Settings : pb::IMessage<Settings>, pb::IBufferMessage {
    /// <summary>
    /// Shared, static parser whose factory yields a fresh, empty Settings for every parse, so
    /// callers can read a message with Settings.Parser.ParseFrom without constructing an instance
    /// first; the parser itself holds no per-message state.
    /// </summary>
    private static readonly pb::MessageParser<Settings> _parser = new pb::MessageParser<Settings>(() => new Settings());
    /// <summary>
    /// Holds fields read from the wire whose keys this class does not recognise. It stays null
    /// until the first such field arrives, and is then cloned, compared, hashed, merged, sized and
    /// written back out, so unrecognised data survives a parse-and-write round trip.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Settings> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by its position among the message types of the
      // reflection descriptor; the index has to match the order of messages in the schema,
      // otherwise reflection and JSON formatting would describe a different type.
      get { return global::QuadaVia.SecondChance.Rpc.SecondchanceReflection.Descriptor.MessageTypes[17]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Lets code that holds only an IMessage reach the same static descriptor as the static
      // property above.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Settings() {
      // OnConstruction is a partial hook; if no other part of this partial class implements it,
      // the C# language removes the call entirely, so construction costs nothing extra.
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Settings(Settings other) : this() {
      // Deep copy: every nested Component, and the ClientProxy below, is cloned, so editing the
      // copy never changes the source. A null nested field stays null, which keeps "not set"
      // distinct from "set to an empty message" in the copy as well.
      badMessageBannerText_ = other.badMessageBannerText_ != null ? other.badMessageBannerText_.Clone() : null;
      badMessagePromptText_ = other.badMessagePromptText_ != null ? other.badMessagePromptText_.Clone() : null;
      badPunycodeText_ = other.badPunycodeText_ != null ? other.badPunycodeText_.Clone() : null;
      badReversePunycodeText_ = other.badReversePunycodeText_ != null ? other.badReversePunycodeText_.Clone() : null;
      badRememberCheckBox_ = other.badRememberCheckBox_ != null ? other.badRememberCheckBox_.Clone() : null;
      badInfoLink_ = other.badInfoLink_ != null ? other.badInfoLink_.Clone() : null;
      badAllowButton_ = other.badAllowButton_ != null ? other.badAllowButton_.Clone() : null;
      badTurnBackTimeButton_ = other.badTurnBackTimeButton_ != null ? other.badTurnBackTimeButton_.Clone() : null;
      unkMessageBannerText_ = other.unkMessageBannerText_ != null ? other.unkMessageBannerText_.Clone() : null;
      unkMessagePromptText_ = other.unkMessagePromptText_ != null ? other.unkMessagePromptText_.Clone() : null;
      unkPunycodeText_ = other.unkPunycodeText_ != null ? other.unkPunycodeText_.Clone() : null;
      unkReversePunycodeText_ = other.unkReversePunycodeText_ != null ? other.unkReversePunycodeText_.Clone() : null;
      unkRememberCheckBox_ = other.unkRememberCheckBox_ != null ? other.unkRememberCheckBox_.Clone() : null;
      unkInfoLink_ = other.unkInfoLink_ != null ? other.unkInfoLink_.Clone() : null;
      unkAllowButton_ = other.unkAllowButton_ != null ? other.unkAllowButton_.Clone() : null;
      unkTurnBackTimeButton_ = other.unkTurnBackTimeButton_ != null ? other.unkTurnBackTimeButton_.Clone() : null;
      unwindingPromptText_ = other.unwindingPromptText_ != null ? other.unwindingPromptText_.Clone() : null;
      attachmentPromptText_ = other.attachmentPromptText_ != null ? other.attachmentPromptText_.Clone() : null;
      // Enum and bool fields are value types, so plain assignment already yields an independent
      // copy.
      showPromptOptions_ = other.showPromptOptions_;
      clientProxy_ = other.clientProxy_ != null ? other.clientProxy_.Clone() : null;
      anonymize_ = other.anonymize_;
      promptOnInternalHosts_ = other.promptOnInternalHosts_;
      promptForPhishingTests_ = other.promptForPhishingTests_;
      useOrion_ = other.useOrion_;
      unwrapShorteners_ = other.unwrapShorteners_;
      unwrapRewriters_ = other.unwrapRewriters_;
      // The unknown fields are cloned too, so the copy still writes out data this class could not
      // interpret.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Settings Clone() {
      // Returns a deep copy through the copy constructor; assigning a Settings reference instead
      // shares every nested message with the other holder.
      return new Settings(this);
    }

    /// <summary>Field number for the "badMessageBannerText" field.</summary>
    public const int BadMessageBannerTextFieldNumber = 1;
    /// <summary>
    /// Nested message fields default to null, which is how "absent" is represented: nothing is
    /// written for a null field, and the getter returns null rather than an empty Component, so
    /// readers must null-check before touching Text, Visible or the other members.
    /// </summary>
    private global::QuadaVia.SecondChance.Rpc.Settings.Types.Component badMessageBannerText_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::QuadaVia.SecondChance.Rpc.Settings.Types.Component BadMessageBannerText {
      get { return badMessageBannerText_; }
      set {
        // The setter accepts null, which clears the field; unlike the string setters in Component,
        // no CheckNotNull is applied to message fields.
        badMessageBannerText_ = value;
      }
    }

    /// <summary>Field number for the "badMessagePromptText" field.</summary>
    public const int BadMessagePromptTextFieldNumber = 2;
    private global::QuadaVia.SecondChance.Rpc.Settings.Types.Component badMessagePromptText_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::QuadaVia.SecondChance.Rpc.Settings.Types.Component BadMessagePromptText {
      get { return badMessagePromptText_; }
      set {
        badMessagePromptText_ = value;
      }
    }

    /// <summary>Field number for the "badPunycodeText" field.</summary>
    public const int BadPunycodeTextFieldNumber = 3;
    private global::QuadaVia.SecondChance.Rpc.Settings.Types.Component badPunycodeText_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::QuadaVia.SecondChance.Rpc.Settings.Types.Component BadPunycodeText {
      get { return badPunycodeText_; }
      set {
        badPunycodeText_ = value;
      }
    }

    /// <summary>Field number for the "badReversePunycodeText" field.</summary>
    public const int BadReversePunycodeTextFieldNumber = 4;
    private global::QuadaVia.SecondChance.Rpc.Settings.Types.Component badReversePunycodeText_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::QuadaVia.SecondChance.Rpc.Settings.Types.Component BadReversePunycodeText {
      get { return badReversePunycodeText_; }
      set {
        badReversePunycodeText_ = value;
      }
    }

    /// <summary>Field number for the "badRememberCheckBox" field.</summary>
    public const int BadRememberCheckBoxFieldNumber = 5;
    private global::QuadaVia.SecondChance.Rpc.Settings.Types.Component badRememberCheckBox_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::QuadaVia.SecondChance.Rpc.Settings.Types.Component BadRememberCheckBox {
      get { return badRememberCheckBox_; }
      set {
        badRememberCheckBox_ = value;
      }
    }

    /// <summary>Field number for the "badInfoLink" field.</summary>
    public const int BadInfoLinkFieldNumber = 6;
    private global::QuadaVia.SecondChance.Rpc.Settings.Types.Component badInfoLink_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::QuadaVia.SecondChance.Rpc.Settings.Types.Component BadInfoLink {
      get { return badInfoLink_; }
      set {
        badInfoLink_ = value;
      }
    }

    /// <summary>Field number for the "badAllowButton" field.</summary>
    public const int BadAllowButtonFieldNumber = 7;
    private global::QuadaVia.SecondChance.Rpc.Settings.Types.Component badAllowButton_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::QuadaVia.SecondChance.Rpc.Settings.Types.Component BadAllowButton {
      get { return badAllowButton_; }
      set {
        badAllowButton_ = value;
      }
    }

    /// <summary>Field number for the "badTurnBackTimeButton" field.</summary>
    public const int BadTurnBackTimeButtonFieldNumber = 8;
    private global::QuadaVia.SecondChance.Rpc.Settings.Types.Component badTurnBackTimeButton_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::QuadaVia.SecondChance.Rpc.Settings.Types.Component BadTurnBackTimeButton {
      get { return badTurnBackTimeButton_; }
      set {
        badTurnBackTimeButton_ = value;
      }
    }

    /// <summary>Field number for the "unkMessageBannerText" field.</summary>
    public const int UnkMessageBannerTextFieldNumber = 9;
    /// <summary>
    /// The unk group repeats the bad group's eight Component slots (banner, prompt, two punycode
    /// texts, checkbox, info link, two buttons) under field numbers 9 to 16.
    /// </summary>
    private global::QuadaVia.SecondChance.Rpc.Settings.Types.Component unkMessageBannerText_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::QuadaVia.SecondChance.Rpc.Settings.Types.Component UnkMessageBannerText {
      get { return unkMessageBannerText_; }
      set {
        unkMessageBannerText_ = value;
      }
    }

    /// <summary>Field number for the "unkMessagePromptText" field.</summary>
    public const int UnkMessagePromptTextFieldNumber = 10;
    private global::QuadaVia.SecondChance.Rpc.Settings.Types.Component unkMessagePromptText_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::QuadaVia.SecondChance.Rpc.Settings.Types.Component UnkMessagePromptText {
      get { return unkMessagePromptText_; }
      set {
        unkMessagePromptText_ = value;
      }
    }

    /// <summary>Field number for the "unkPunycodeText" field.</summary>
    public const int UnkPunycodeTextFieldNumber = 11;
    private global::QuadaVia.SecondChance.Rpc.Settings.Types.Component unkPunycodeText_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::QuadaVia.SecondChance.Rpc.Settings.Types.Component UnkPunycodeText {
      get { return unkPunycodeText_; }
      set {
        unkPunycodeText_ = value;
      }
    }

    /// <summary>Field number for the "unkReversePunycodeText" field.</summary>
    public const int UnkReversePunycodeTextFieldNumber = 12;
    private global::QuadaVia.SecondChance.Rpc.Settings.Types.Component unkReversePunycodeText_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::QuadaVia.SecondChance.Rpc.Settings.Types.Component UnkReversePunycodeText {
      get { return unkReversePunycodeText_; }
      set {
        unkReversePunycodeText_ = value;
      }
    }

    /// <summary>Field number for the "unkRememberCheckBox" field.</summary>
    public const int UnkRememberCheckBoxFieldNumber = 13;
    private global::QuadaVia.SecondChance.Rpc.Settings.Types.Component unkRememberCheckBox_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::QuadaVia.SecondChance.Rpc.Settings.Types.Component UnkRememberCheckBox {
      get { return unkRememberCheckBox_; }
      set {
        unkRememberCheckBox_ = value;
      }
    }

    /// <summary>Field number for the "unkInfoLink" field.</summary>
    public const int UnkInfoLinkFieldNumber = 14;
    private global::QuadaVia.SecondChance.Rpc.Settings.Types.Component unkInfoLink_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::QuadaVia.SecondChance.Rpc.Settings.Types.Component UnkInfoLink {
      get { return unkInfoLink_; }
      set {
        unkInfoLink_ = value;
      }
    }

    /// <summary>Field number for the "unkAllowButton" field.</summary>
    public const int UnkAllowButtonFieldNumber = 15;
    private global::QuadaVia.SecondChance.Rpc.Settings.Types.Component unkAllowButton_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::QuadaVia.SecondChance.Rpc.Settings.Types.Component UnkAllowButton {
      get { return unkAllowButton_; }
      set {
        unkAllowButton_ = value;
      }
    }

    /// <summary>Field number for the "unkTurnBackTimeButton" field.</summary>
    public const int UnkTurnBackTimeButtonFieldNumber = 16;
    /// <summary>
    /// Field 16 is the first field whose key needs two bytes on the wire, which is why its write
    /// and size code differ from fields 1 to 15.
    /// </summary>
    private global::QuadaVia.SecondChance.Rpc.Settings.Types.Component unkTurnBackTimeButton_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::QuadaVia.SecondChance.Rpc.Settings.Types.Component UnkTurnBackTimeButton {
      get { return unkTurnBackTimeButton_; }
      set {
        unkTurnBackTimeButton_ = value;
      }
    }

    /// <summary>Field number for the "unwindingPromptText" field.</summary>
    public const int UnwindingPromptTextFieldNumber = 25;
    /// <summary>
    /// Fields 25 and 26 are declared beside the other Component fields even though their numbers
    /// come after 17 to 24; the wire order in InternalWriteTo follows field numbers, not this
    /// declaration order.
    /// </summary>
    private global::QuadaVia.SecondChance.Rpc.Settings.Types.Component unwindingPromptText_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::QuadaVia.SecondChance.Rpc.Settings.Types.Component UnwindingPromptText {
      get { return unwindingPromptText_; }
      set {
        unwindingPromptText_ = value;
      }
    }

    /// <summary>Field number for the "attachmentPromptText" field.</summary>
    public const int AttachmentPromptTextFieldNumber = 26;
    private global::QuadaVia.SecondChance.Rpc.Settings.Types.Component attachmentPromptText_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::QuadaVia.SecondChance.Rpc.Settings.Types.Component AttachmentPromptText {
      get { return attachmentPromptText_; }
      set {
        attachmentPromptText_ = value;
      }
    }

    /// <summary>Field number for the "showPromptOptions" field.</summary>
    public const int ShowPromptOptionsFieldNumber = 17;
    /// <summary>
    /// Defaults to None, numeric 0, which is treated as unset: it is skipped when writing, hashing
    /// and merging, so an explicit None can't be told apart from an absent field.
    /// </summary>
    private global::QuadaVia.SecondChance.Rpc.Settings.Types.ShowPromptOption showPromptOptions_ = global::QuadaVia.SecondChance.Rpc.Settings.Types.ShowPromptOption.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::QuadaVia.SecondChance.Rpc.Settings.Types.ShowPromptOption ShowPromptOptions {
      get { return showPromptOptions_; }
      set {
        showPromptOptions_ = value;
      }
    }

    /// <summary>Field number for the "clientProxy" field.</summary>
    public const int ClientProxyFieldNumber = 18;
    /// <summary>
    /// Null means no proxy settings; a present ClientProxy with both strings empty is still
    /// written, as a tag plus a zero length.
    /// </summary>
    private global::QuadaVia.SecondChance.Rpc.Settings.Types.ClientProxy clientProxy_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::QuadaVia.SecondChance.Rpc.Settings.Types.ClientProxy ClientProxy {
      get { return clientProxy_; }
      set {
        clientProxy_ = value;
      }
    }

    /// <summary>Field number for the "anonymize" field.</summary>
    public const int AnonymizeFieldNumber = 19;
    /// <summary>
    /// The six flags default to false, and false is never written, so a reader can't tell an
    /// explicit false from a sender that never set the flag.
    /// </summary>
    private bool anonymize_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Anonymize {
      get { return anonymize_; }
      set {
        anonymize_ = value;
      }
    }

    /// <summary>Field number for the "promptOnInternalHosts" field.</summary>
    public const int PromptOnInternalHostsFieldNumber = 20;
    private bool promptOnInternalHosts_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool PromptOnInternalHosts {
      get { return promptOnInternalHosts_; }
      set {
        promptOnInternalHosts_ = value;
      }
    }

    /// <summary>Field number for the "promptForPhishingTests" field.</summary>
    public const int PromptForPhishingTestsFieldNumber = 21;
    private bool promptForPhishingTests_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool PromptForPhishingTests {
      get { return promptForPhishingTests_; }
      set {
        promptForPhishingTests_ = value;
      }
    }

    /// <summary>Field number for the "useOrion" field.</summary>
    public const int UseOrionFieldNumber = 22;
    private bool useOrion_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool UseOrion {
      get { return useOrion_; }
      set {
        useOrion_ = value;
      }
    }

    /// <summary>Field number for the "unwrapShorteners" field.</summary>
    public const int UnwrapShortenersFieldNumber = 23;
    private bool unwrapShorteners_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool UnwrapShorteners {
      get { return unwrapShorteners_; }
      set {
        unwrapShorteners_ = value;
      }
    }

    /// <summary>Field number for the "unwrapRewriters" field.</summary>
    public const int UnwrapRewritersFieldNumber = 24;
    private bool unwrapRewriters_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool UnwrapRewriters {
      get { return unwrapRewriters_; }
      set {
        unwrapRewriters_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast yields null for any object that is not a Settings, which the typed overload
      // then turns into false.
      return Equals(other as Settings);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Settings other) {
      // A null argument is never equal, so a.Equals(null) is false without touching any field.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Same instance short-cut; skips the field-by-field comparison below.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a null against a set message as unequal, and
      // otherwise calls Component.Equals for a value comparison; so an absent field and a present
      // but empty Component compare unequal.
      if (!object.Equals(BadMessageBannerText, other.BadMessageBannerText)) return false;
      if (!object.Equals(BadMessagePromptText, other.BadMessagePromptText)) return false;
      if (!object.Equals(BadPunycodeText, other.BadPunycodeText)) return false;
      if (!object.Equals(BadReversePunycodeText, other.BadReversePunycodeText)) return false;
      if (!object.Equals(BadRememberCheckBox, other.BadRememberCheckBox)) return false;
      if (!object.Equals(BadInfoLink, other.BadInfoLink)) return false;
      if (!object.Equals(BadAllowButton, other.BadAllowButton)) return false;
      if (!object.Equals(BadTurnBackTimeButton, other.BadTurnBackTimeButton)) return false;
      if (!object.Equals(UnkMessageBannerText, other.UnkMessageBannerText)) return false;
      if (!object.Equals(UnkMessagePromptText, other.UnkMessagePromptText)) return false;
      if (!object.Equals(UnkPunycodeText, other.UnkPunycodeText)) return false;
      if (!object.Equals(UnkReversePunycodeText, other.UnkReversePunycodeText)) return false;
      if (!object.Equals(UnkRememberCheckBox, other.UnkRememberCheckBox)) return false;
      if (!object.Equals(UnkInfoLink, other.UnkInfoLink)) return false;
      if (!object.Equals(UnkAllowButton, other.UnkAllowButton)) return false;
      if (!object.Equals(UnkTurnBackTimeButton, other.UnkTurnBackTimeButton)) return false;
      if (!object.Equals(UnwindingPromptText, other.UnwindingPromptText)) return false;
      if (!object.Equals(AttachmentPromptText, other.AttachmentPromptText)) return false;
      // Enums and bools compare by value directly, since they can't be null.
      if (ShowPromptOptions != other.ShowPromptOptions) return false;
      if (!object.Equals(ClientProxy, other.ClientProxy)) return false;
      if (Anonymize != other.Anonymize) return false;
      if (PromptOnInternalHosts != other.PromptOnInternalHosts) return false;
      if (PromptForPhishingTests != other.PromptForPhishingTests) return false;
      if (UseOrion != other.UseOrion) return false;
      if (UnwrapShorteners != other.UnwrapShorteners) return false;
      if (UnwrapRewriters != other.UnwrapRewriters) return false;
      // Unknown fields take part in equality: two messages with identical known fields but
      // different unrecognised data are unequal. With two arguments this call resolves to the
      // static object.Equals, which also copes with either side being null.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each field that differs from its default, so unset
      // fields leave the value unchanged and equal messages get equal hashes. Example: with only
      // Anonymize set, hash = 1 ^ true.GetHashCode() = 1 ^ 1 = 0.
      int hash = 1;
      // The null check on the backing field guards the property call, since both refer to the same
      // object.
      if (badMessageBannerText_ != null) hash ^= BadMessageBannerText.GetHashCode();
      if (badMessagePromptText_ != null) hash ^= BadMessagePromptText.GetHashCode();
      if (badPunycodeText_ != null) hash ^= BadPunycodeText.GetHashCode();
      if (badReversePunycodeText_ != null) hash ^= BadReversePunycodeText.GetHashCode();
      if (badRememberCheckBox_ != null) hash ^= BadRememberCheckBox.GetHashCode();
      if (badInfoLink_ != null) hash ^= BadInfoLink.GetHashCode();
      if (badAllowButton_ != null) hash ^= BadAllowButton.GetHashCode();
      if (badTurnBackTimeButton_ != null) hash ^= BadTurnBackTimeButton.GetHashCode();
      if (unkMessageBannerText_ != null) hash ^= UnkMessageBannerText.GetHashCode();
      if (unkMessagePromptText_ != null) hash ^= UnkMessagePromptText.GetHashCode();
      if (unkPunycodeText_ != null) hash ^= UnkPunycodeText.GetHashCode();
      if (unkReversePunycodeText_ != null) hash ^= UnkReversePunycodeText.GetHashCode();
      if (unkRememberCheckBox_ != null) hash ^= UnkRememberCheckBox.GetHashCode();
      if (unkInfoLink_ != null) hash ^= UnkInfoLink.GetHashCode();
      if (unkAllowButton_ != null) hash ^= UnkAllowButton.GetHashCode();
      if (unkTurnBackTimeButton_ != null) hash ^= UnkTurnBackTimeButton.GetHashCode();
      if (unwindingPromptText_ != null) hash ^= UnwindingPromptText.GetHashCode();
      if (attachmentPromptText_ != null) hash ^= AttachmentPromptText.GetHashCode();
      // The enum hashes by its underlying value and is skipped when it is None, matching the write
      // rule.
      if (ShowPromptOptions != global::QuadaVia.SecondChance.Rpc.Settings.Types.ShowPromptOption.None) hash ^= ShowPromptOptions.GetHashCode();
      if (clientProxy_ != null) hash ^= ClientProxy.GetHashCode();
      if (Anonymize != false) hash ^= Anonymize.GetHashCode();
      if (PromptOnInternalHosts != false) hash ^= PromptOnInternalHosts.GetHashCode();
      if (PromptForPhishingTests != false) hash ^= PromptForPhishingTests.GetHashCode();
      if (UseOrion != false) hash ^= UseOrion.GetHashCode();
      if (UnwrapShorteners != false) hash ^= UnwrapShorteners.GetHashCode();
      if (UnwrapRewriters != false) hash ^= UnwrapRewriters.GetHashCode();
      // The unknown-field set hashes in only when present; it stays null until something
      // unrecognised was read or merged.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces the library's JSON diagnostic form, useful for logs; it is not meant as the wire
      // encoding.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands the stream to the library, which wraps it in a WriteContext and calls
      // InternalWriteTo below.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields are written in ascending field-number order. Each tag is the protocol buffers key
      // (field number << 3) | wire type; 10 is field 1 with wire type 2 (length-delimited), and
      // WriteMessage then emits the Component's length followed by its bytes.
      if (badMessageBannerText_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(BadMessageBannerText);
      }
      if (badMessagePromptText_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(BadMessagePromptText);
      }
      if (badPunycodeText_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(BadPunycodeText);
      }
      if (badReversePunycodeText_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(BadReversePunycodeText);
      }
      if (badRememberCheckBox_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(BadRememberCheckBox);
      }
      if (badInfoLink_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(BadInfoLink);
      }
      if (badAllowButton_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(BadAllowButton);
      }
      if (badTurnBackTimeButton_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(BadTurnBackTimeButton);
      }
      if (unkMessageBannerText_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(UnkMessageBannerText);
      }
      if (unkMessagePromptText_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(UnkMessagePromptText);
      }
      if (unkPunycodeText_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(UnkPunycodeText);
      }
      if (unkReversePunycodeText_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(UnkReversePunycodeText);
      }
      if (unkRememberCheckBox_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(UnkRememberCheckBox);
      }
      if (unkInfoLink_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(UnkInfoLink);
      }
      if (unkAllowButton_ != null) {
        output.WriteRawTag(122);
        output.WriteMessage(UnkAllowButton);
      }
      if (unkTurnBackTimeButton_ != null) {
        // Field 16 gives key 16 << 3 | 2 = 130, which needs two varint bytes: the low seven bits
        // are 2, with the continuation bit set that is 0x82 = 130, and 130 >> 7 = 1 supplies the
        // second byte.
        output.WriteRawTag(130, 1);
        output.WriteMessage(UnkTurnBackTimeButton);
      }
      if (ShowPromptOptions != global::QuadaVia.SecondChance.Rpc.Settings.Types.ShowPromptOption.None) {
        // Field 17 with wire type 0 (varint) gives 17 << 3 = 136, split the same way into bytes
        // 136 and 1; the enum then goes out as its int value.
        output.WriteRawTag(136, 1);
        output.WriteEnum((int) ShowPromptOptions);
      }
      if (clientProxy_ != null) {
        output.WriteRawTag(146, 1);
        output.WriteMessage(ClientProxy);
      }
      if (Anonymize != false) {
        // Bools are varints of wire type 0; field 19 gives 152. A true flag costs three bytes in
        // all: two for the tag and one for the value.
        output.WriteRawTag(152, 1);
        output.WriteBool(Anonymize);
      }
      if (PromptOnInternalHosts != false) {
        output.WriteRawTag(160, 1);
        output.WriteBool(PromptOnInternalHosts);
      }
      if (PromptForPhishingTests != false) {
        output.WriteRawTag(168, 1);
        output.WriteBool(PromptForPhishingTests);
      }
      if (UseOrion != false) {
        output.WriteRawTag(176, 1);
        output.WriteBool(UseOrion);
      }
      if (UnwrapShorteners != false) {
        output.WriteRawTag(184, 1);
        output.WriteBool(UnwrapShorteners);
      }
      if (UnwrapRewriters != false) {
        output.WriteRawTag(192, 1);
        output.WriteBool(UnwrapRewriters);
      }
      if (unwindingPromptText_ != null) {
        // Fields 25 and 26 come last because they carry the highest numbers, even though their
        // properties are declared earlier; 25 << 3 | 2 = 202.
        output.WriteRawTag(202, 1);
        output.WriteMessage(UnwindingPromptText);
      }
      if (attachmentPromptText_ != null) {
        output.WriteRawTag(210, 1);
        output.WriteMessage(AttachmentPromptText);
      }
      if (_unknownFields != null) {
        // Unknown fields are appended after all known ones, with the keys they were read with.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must report exactly the bytes InternalWriteTo emits, since the library uses it for length
      // prefixes and buffer sizes; any field added to one method has to be added to the other with
      // the same default check.
      int size = 0;
      if (badMessageBannerText_ != null) {
        // One byte for the tag of fields 1 to 15, whose keys are below 128, plus
        // ComputeMessageSize, which counts both the nested message's length prefix and its body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BadMessageBannerText);
      }
      if (badMessagePromptText_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BadMessagePromptText);
      }
      if (badPunycodeText_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BadPunycodeText);
      }
      if (badReversePunycodeText_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BadReversePunycodeText);
      }
      if (badRememberCheckBox_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BadRememberCheckBox);
      }
      if (badInfoLink_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BadInfoLink);
      }
      if (badAllowButton_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BadAllowButton);
      }
      if (badTurnBackTimeButton_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BadTurnBackTimeButton);
      }
      if (unkMessageBannerText_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UnkMessageBannerText);
      }
      if (unkMessagePromptText_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UnkMessagePromptText);
      }
      if (unkPunycodeText_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UnkPunycodeText);
      }
      if (unkReversePunycodeText_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UnkReversePunycodeText);
      }
      if (unkRememberCheckBox_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UnkRememberCheckBox);
      }
      if (unkInfoLink_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UnkInfoLink);
      }
      if (unkAllowButton_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UnkAllowButton);
      }
      if (unkTurnBackTimeButton_ != null) {
        // Fields 16 and above have keys of 128 or more, so their tags take two bytes.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(UnkTurnBackTimeButton);
      }
      if (unwindingPromptText_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(UnwindingPromptText);
      }
      if (attachmentPromptText_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AttachmentPromptText);
      }
      if (ShowPromptOptions != global::QuadaVia.SecondChance.Rpc.Settings.Types.ShowPromptOption.None) {
        // ComputeEnumSize measures the varint of the int value; for example AllLinks, value 3,
        // takes one byte, making the whole field three bytes.
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) ShowPromptOptions);
      }
      if (clientProxy_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ClientProxy);
      }
      if (Anonymize != false) {
        // Two tag bytes plus the single byte a bool always encodes to.
        size += 2 + 1;
      }
      if (PromptOnInternalHosts != false) {
        size += 2 + 1;
      }
      if (PromptForPhishingTests != false) {
        size += 2 + 1;
      }
      if (UseOrion != false) {
        size += 2 + 1;
      }
      if (UnwrapShorteners != false) {
        size += 2 + 1;
      }
      if (UnwrapRewriters != false) {
        size += 2 + 1;
      }
      if (_unknownFields != null) {
        // Unknown fields add the size of their stored keys and values.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Settings other) {
      // A null source is ignored rather than throwing.
      if (other == null) {
        return;
      }
      // A present nested message merges field by field into this one's, creating an empty
      // Component first when this side has none. It is not replaced wholesale, so fields the
      // source leaves at default keep this message's values, and this message never shares the
      // source's Component instance.
      if (other.badMessageBannerText_ != null) {
        if (badMessageBannerText_ == null) {
          BadMessageBannerText = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
        }
        BadMessageBannerText.MergeFrom(other.BadMessageBannerText);
      }
      if (other.badMessagePromptText_ != null) {
        if (badMessagePromptText_ == null) {
          BadMessagePromptText = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
        }
        BadMessagePromptText.MergeFrom(other.BadMessagePromptText);
      }
      if (other.badPunycodeText_ != null) {
        if (badPunycodeText_ == null) {
          BadPunycodeText = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
        }
        BadPunycodeText.MergeFrom(other.BadPunycodeText);
      }
      if (other.badReversePunycodeText_ != null) {
        if (badReversePunycodeText_ == null) {
          BadReversePunycodeText = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
        }
        BadReversePunycodeText.MergeFrom(other.BadReversePunycodeText);
      }
      if (other.badRememberCheckBox_ != null) {
        if (badRememberCheckBox_ == null) {
          BadRememberCheckBox = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
        }
        BadRememberCheckBox.MergeFrom(other.BadRememberCheckBox);
      }
      if (other.badInfoLink_ != null) {
        if (badInfoLink_ == null) {
          BadInfoLink = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
        }
        BadInfoLink.MergeFrom(other.BadInfoLink);
      }
      if (other.badAllowButton_ != null) {
        if (badAllowButton_ == null) {
          BadAllowButton = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
        }
        BadAllowButton.MergeFrom(other.BadAllowButton);
      }
      if (other.badTurnBackTimeButton_ != null) {
        if (badTurnBackTimeButton_ == null) {
          BadTurnBackTimeButton = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
        }
        BadTurnBackTimeButton.MergeFrom(other.BadTurnBackTimeButton);
      }
      if (other.unkMessageBannerText_ != null) {
        if (unkMessageBannerText_ == null) {
          UnkMessageBannerText = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
        }
        UnkMessageBannerText.MergeFrom(other.UnkMessageBannerText);
      }
      if (other.unkMessagePromptText_ != null) {
        if (unkMessagePromptText_ == null) {
          UnkMessagePromptText = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
        }
        UnkMessagePromptText.MergeFrom(other.UnkMessagePromptText);
      }
      if (other.unkPunycodeText_ != null) {
        if (unkPunycodeText_ == null) {
          UnkPunycodeText = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
        }
        UnkPunycodeText.MergeFrom(other.UnkPunycodeText);
      }
      if (other.unkReversePunycodeText_ != null) {
        if (unkReversePunycodeText_ == null) {
          UnkReversePunycodeText = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
        }
        UnkReversePunycodeText.MergeFrom(other.UnkReversePunycodeText);
      }
      if (other.unkRememberCheckBox_ != null) {
        if (unkRememberCheckBox_ == null) {
          UnkRememberCheckBox = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
        }
        UnkRememberCheckBox.MergeFrom(other.UnkRememberCheckBox);
      }
      if (other.unkInfoLink_ != null) {
        if (unkInfoLink_ == null) {
          UnkInfoLink = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
        }
        UnkInfoLink.MergeFrom(other.UnkInfoLink);
      }
      if (other.unkAllowButton_ != null) {
        if (unkAllowButton_ == null) {
          UnkAllowButton = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
        }
        UnkAllowButton.MergeFrom(other.UnkAllowButton);
      }
      if (other.unkTurnBackTimeButton_ != null) {
        if (unkTurnBackTimeButton_ == null) {
          UnkTurnBackTimeButton = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
        }
        UnkTurnBackTimeButton.MergeFrom(other.UnkTurnBackTimeButton);
      }
      if (other.unwindingPromptText_ != null) {
        if (unwindingPromptText_ == null) {
          UnwindingPromptText = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
        }
        UnwindingPromptText.MergeFrom(other.UnwindingPromptText);
      }
      if (other.attachmentPromptText_ != null) {
        if (attachmentPromptText_ == null) {
          AttachmentPromptText = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
        }
        AttachmentPromptText.MergeFrom(other.AttachmentPromptText);
      }
      // Scalars follow the protocol buffers merge rule: only a non-default source value
      // overwrites. A merge can therefore turn a flag on or set an option, but can't reset a flag
      // to false or the option back to None; that takes a direct property assignment.
      if (other.ShowPromptOptions != global::QuadaVia.SecondChance.Rpc.Settings.Types.ShowPromptOption.None) {
        ShowPromptOptions = other.ShowPromptOptions;
      }
      if (other.clientProxy_ != null) {
        if (clientProxy_ == null) {
          ClientProxy = new global::QuadaVia.SecondChance.Rpc.Settings.Types.ClientProxy();
        }
        ClientProxy.MergeFrom(other.ClientProxy);
      }
      if (other.Anonymize != false) {
        Anonymize = other.Anonymize;
      }
      if (other.PromptOnInternalHosts != false) {
        PromptOnInternalHosts = other.PromptOnInternalHosts;
      }
      if (other.PromptForPhishingTests != false) {
        PromptForPhishingTests = other.PromptForPhishingTests;
      }
      if (other.UseOrion != false) {
        UseOrion = other.UseOrion;
      }
      if (other.UnwrapShorteners != false) {
        UnwrapShorteners = other.UnwrapShorteners;
      }
      if (other.UnwrapRewriters != false) {
        UnwrapRewriters = other.UnwrapRewriters;
      }
      // Unknown fields from both sides are combined, so neither side's unrecognised data is lost.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // Merges rather than clears: parsing into an existing instance overlays the stream's fields
      // on the current values. ReadRawMessage drives InternalMergeFrom below.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the enclosing length-delimited section,
      // which ends the loop. Every other tag is matched as a full key, so a known field number
      // arriving with an unexpected wire type falls to default and is kept as unknown.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognised keys are stored, not dropped, so fields this class does not know
            // survive a read and a later write.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If a message field appears more than once, the later occurrence merges into the
            // Component built from the earlier one rather than replacing it, the same rule as
            // MergeFrom(Settings).
            if (badMessageBannerText_ == null) {
              BadMessageBannerText = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
            }
            input.ReadMessage(BadMessageBannerText);
            break;
          }
          case 18: {
            if (badMessagePromptText_ == null) {
              BadMessagePromptText = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
            }
            input.ReadMessage(BadMessagePromptText);
            break;
          }
          case 26: {
            if (badPunycodeText_ == null) {
              BadPunycodeText = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
            }
            input.ReadMessage(BadPunycodeText);
            break;
          }
          case 34: {
            if (badReversePunycodeText_ == null) {
              BadReversePunycodeText = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
            }
            input.ReadMessage(BadReversePunycodeText);
            break;
          }
          case 42: {
            if (badRememberCheckBox_ == null) {
              BadRememberCheckBox = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
            }
            input.ReadMessage(BadRememberCheckBox);
            break;
          }
          case 50: {
            if (badInfoLink_ == null) {
              BadInfoLink = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
            }
            input.ReadMessage(BadInfoLink);
            break;
          }
          case 58: {
            if (badAllowButton_ == null) {
              BadAllowButton = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
            }
            input.ReadMessage(BadAllowButton);
            break;
          }
          case 66: {
            if (badTurnBackTimeButton_ == null) {
              BadTurnBackTimeButton = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
            }
            input.ReadMessage(BadTurnBackTimeButton);
            break;
          }
          case 74: {
            if (unkMessageBannerText_ == null) {
              UnkMessageBannerText = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
            }
            input.ReadMessage(UnkMessageBannerText);
            break;
          }
          case 82: {
            if (unkMessagePromptText_ == null) {
              UnkMessagePromptText = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
            }
            input.ReadMessage(UnkMessagePromptText);
            break;
          }
          case 90: {
            if (unkPunycodeText_ == null) {
              UnkPunycodeText = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
            }
            input.ReadMessage(UnkPunycodeText);
            break;
          }
          case 98: {
            if (unkReversePunycodeText_ == null) {
              UnkReversePunycodeText = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
            }
            input.ReadMessage(UnkReversePunycodeText);
            break;
          }
          case 106: {
            if (unkRememberCheckBox_ == null) {
              UnkRememberCheckBox = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
            }
            input.ReadMessage(UnkRememberCheckBox);
            break;
          }
          case 114: {
            if (unkInfoLink_ == null) {
              UnkInfoLink = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
            }
            input.ReadMessage(UnkInfoLink);
            break;
          }
          case 122: {
            if (unkAllowButton_ == null) {
              UnkAllowButton = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
            }
            input.ReadMessage(UnkAllowButton);
            break;
          }
          // Case 130 matches the two-byte key of field 16, read as a single varint: 2 + (1 << 7) =
          // 130.
          case 130: {
            if (unkTurnBackTimeButton_ == null) {
              UnkTurnBackTimeButton = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
            }
            input.ReadMessage(UnkTurnBackTimeButton);
            break;
          }
          case 136: {
            // The int read is cast without a range check, so a number outside the five declared
            // members is kept as an unnamed ShowPromptOption value; code switching on it needs a
            // default branch.
            ShowPromptOptions = (global::QuadaVia.SecondChance.Rpc.Settings.Types.ShowPromptOption) input.ReadEnum();
            break;
          }
          case 146: {
            if (clientProxy_ == null) {
              ClientProxy = new global::QuadaVia.SecondChance.Rpc.Settings.Types.ClientProxy();
            }
            input.ReadMessage(ClientProxy);
            break;
          }
          case 152: {
            // Scalar fields are overwritten, so when a key repeats, the last occurrence in the
            // stream wins.
            Anonymize = input.ReadBool();
            break;
          }
          case 160: {
            PromptOnInternalHosts = input.ReadBool();
            break;
          }
          case 168: {
            PromptForPhishingTests = input.ReadBool();
            break;
          }
          case 176: {
            UseOrion = input.ReadBool();
            break;
          }
          case 184: {
            UnwrapShorteners = input.ReadBool();
            break;
          }
          case 192: {
            UnwrapRewriters = input.ReadBool();
            break;
          }
          case 202: {
            if (unwindingPromptText_ == null) {
              UnwindingPromptText = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
            }
            input.ReadMessage(UnwindingPromptText);
            break;
          }
          case 210: {
            if (attachmentPromptText_ == null) {
              AttachmentPromptText = new global::QuadaVia.SecondChance.Rpc.Settings.Types.Component();
            }
            input.ReadMessage(AttachmentPromptText);
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the Settings message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static partial class Types {
      public sealed partial class Component : pb::IMessage<Component>, pb::IBufferMessage {
        /// <summary>
        /// Shared parser for Component; each parse starts from a new instance with every string
        /// empty and Visible false.
        /// </summary>
        private static readonly pb::MessageParser<Component> _parser = new pb::MessageParser<Component>(() => new Component());
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<Component> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // The descriptor is the first nested type of Settings; Component must stay first among
          // the schema's nested types for this index to hold.
          get { return global::QuadaVia.SecondChance.Rpc.Settings.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Component() {
          OnConstruction();
        }

        partial void OnConstruction();

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Component(Component other) : this() {
          // Strings are immutable, so copying the references already gives an independent copy.
          text_ = other.text_;
          foregroundColor_ = other.foregroundColor_;
          backgroundColor_ = other.backgroundColor_;
          visible_ = other.visible_;
          url_ = other.url_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Component Clone() {
          return new Component(this);
        }

        /// <summary>Field number for the "text" field.</summary>
        public const int TextFieldNumber = 1;
        /// <summary>
        /// Defaults to the empty string and is never null, since the setter runs CheckNotNull,
        /// which throws ArgumentNullException on null; the other methods rely on this when they
        /// call Text.Length without a null check.
        /// </summary>
        private string text_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Text {
          get { return text_; }
          set {
            text_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "foregroundColor" field.</summary>
        public const int ForegroundColorFieldNumber = 2;
        /// <summary>
        /// The colour strings are plain text; nothing in this class checks their format, and an
        /// empty string means unset.
        /// </summary>
        private string foregroundColor_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string ForegroundColor {
          get { return foregroundColor_; }
          set {
            foregroundColor_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "backgroundColor" field.</summary>
        public const int BackgroundColorFieldNumber = 3;
        private string backgroundColor_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string BackgroundColor {
          get { return backgroundColor_; }
          set {
            backgroundColor_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "visible" field.</summary>
        public const int VisibleFieldNumber = 4;
        /// <summary>
        /// Defaults to false and, as with the Settings flags, false is never written; a Component
        /// whose strings are empty and whose Visible is false serialises to zero bytes.
        /// </summary>
        private bool visible_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Visible {
          get { return visible_; }
          set {
            visible_ = value;
          }
        }

        /// <summary>Field number for the "url" field.</summary>
        public const int UrlFieldNumber = 5;
        /// <summary>
        /// Same empty-not-null rule as Text; an empty Url is treated as unset and not written.
        /// </summary>
        private string url_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Url {
          get { return url_; }
          set {
            url_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as Component);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(Component other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // Strings compare by value with ==, which is ordinal and case-sensitive; an empty string
          // and an unset field are the same thing here.
          if (Text != other.Text) return false;
          if (ForegroundColor != other.ForegroundColor) return false;
          if (BackgroundColor != other.BackgroundColor) return false;
          if (Visible != other.Visible) return false;
          if (Url != other.Url) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          int hash = 1;
          // Empty strings are skipped, mirroring the write rule, so a Component with every field
          // at its default hashes to 1.
          if (Text.Length != 0) hash ^= Text.GetHashCode();
          if (ForegroundColor.Length != 0) hash ^= ForegroundColor.GetHashCode();
          if (BackgroundColor.Length != 0) hash ^= BackgroundColor.GetHashCode();
          if (Visible != false) hash ^= Visible.GetHashCode();
          if (Url.Length != 0) hash ^= Url.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          output.WriteRawMessage(this);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
          // Keys for fields 1 to 5: the strings use wire type 2, giving 10, 18, 26 and 42, while
          // Visible, field 4 with wire type 0, uses 4 << 3 = 32.
          if (Text.Length != 0) {
            output.WriteRawTag(10);
            output.WriteString(Text);
          }
          if (ForegroundColor.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(ForegroundColor);
          }
          if (BackgroundColor.Length != 0) {
            output.WriteRawTag(26);
            output.WriteString(BackgroundColor);
          }
          if (Visible != false) {
            output.WriteRawTag(32);
            output.WriteBool(Visible);
          }
          if (Url.Length != 0) {
            output.WriteRawTag(42);
            output.WriteString(Url);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(ref output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (Text.Length != 0) {
            // ComputeStringSize counts the UTF-8 length prefix plus the bytes. For Text "OK": 1
            // tag byte + 1 length byte + 2 data bytes = 4.
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Text);
          }
          if (ForegroundColor.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(ForegroundColor);
          }
          if (BackgroundColor.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(BackgroundColor);
          }
          if (Visible != false) {
            // One tag byte plus the single byte of a bool.
            size += 1 + 1;
          }
          if (Url.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Url);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(Component other) {
          if (other == null) {
            return;
          }
          // Only non-empty strings overwrite, so a merge can't clear Text to empty, and Visible
          // can only be switched on by a merge, never off.
          if (other.Text.Length != 0) {
            Text = other.Text;
          }
          if (other.ForegroundColor.Length != 0) {
            ForegroundColor = other.ForegroundColor;
          }
          if (other.BackgroundColor.Length != 0) {
            BackgroundColor = other.BackgroundColor;
          }
          if (other.Visible != false) {
            Visible = other.Visible;
          }
          if (other.Url.Length != 0) {
            Url = other.Url;
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          input.ReadRawMessage(this);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
          uint tag;
          // Same loop as in Settings: stops at tag 0, keeps unknown keys, and matches each known
          // key exactly.
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                break;
              case 10: {
                // ReadString decodes UTF-8; a repeated key replaces the earlier value instead of
                // appending to it.
                Text = input.ReadString();
                break;
              }
              case 18: {
                ForegroundColor = input.ReadString();
                break;
              }
              case 26: {
                BackgroundColor = input.ReadString();
                break;
              }
              case 32: {
                Visible = input.ReadBool();
                break;
              }
              case 42: {
                Url = input.ReadString();
                break;
              }
            }
          }
        }

      }

      public sealed partial class ClientProxy : pb::IMessage<ClientProxy>, pb::IBufferMessage {
        /// <summary>
        /// Shared parser for ClientProxy; each parse starts from empty Url and Port.
        /// </summary>
        private static readonly pb::MessageParser<ClientProxy> _parser = new pb::MessageParser<ClientProxy>(() => new ClientProxy());
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<ClientProxy> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // The descriptor is the second nested type of Settings, so ClientProxy must stay second
          // among the schema's nested types.
          get { return global::QuadaVia.SecondChance.Rpc.Settings.Descriptor.NestedTypes[1]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ClientProxy() {
          OnConstruction();
        }

        partial void OnConstruction();

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ClientProxy(ClientProxy other) : this() {
          // Both fields are immutable strings, so copying references is enough for an independent
          // copy.
          url_ = other.url_;
          port_ = other.port_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ClientProxy Clone() {
          return new ClientProxy(this);
        }

        /// <summary>Field number for the "url" field.</summary>
        public const int UrlFieldNumber = 1;
        /// <summary>
        /// Empty means unset; the setter rejects null through CheckNotNull, and no URL format check
        /// is made.
        /// </summary>
        private string url_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Url {
          get { return url_; }
          set {
            url_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "port" field.</summary>
        public const int PortFieldNumber = 2;
        /// <summary>
        /// Port is carried as a string, not a number, and is not validated; an empty string means
        /// unset and is not written.
        /// </summary>
        private string port_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Port {
          get { return port_; }
          set {
            port_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as ClientProxy);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(ClientProxy other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // Both strings compare ordinally, followed by the unknown fields, as in the other two
          // messages.
          if (Url != other.Url) return false;
          if (Port != other.Port) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          int hash = 1;
          // Empty strings are skipped, so a ClientProxy with both fields empty hashes to 1.
          if (Url.Length != 0) hash ^= Url.GetHashCode();
          if (Port.Length != 0) hash ^= Port.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          output.WriteRawMessage(this);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
          // Fields 1 and 2 are strings with wire type 2, giving keys 10 and 18.
          if (Url.Length != 0) {
            output.WriteRawTag(10);
            output.WriteString(Url);
          }
          if (Port.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(Port);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(ref output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          // For example, Port "8080" costs 1 tag byte + 1 length byte + 4 data bytes = 6.
          if (Url.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Url);
          }
          if (Port.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Port);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(ClientProxy other) {
          if (other == null) {
            return;
          }
          // Only a non-empty source value overwrites, so merging can't clear a URL or port already
          // set here.
          if (other.Url.Length != 0) {
            Url = other.Url;
          }
          if (other.Port.Length != 0) {
            Port = other.Port;
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          input.ReadRawMessage(this);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
          // Stops at tag 0; keys 10 and 18 fill Url and Port, and anything else is kept as an
          // unknown field.
          switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                break;
              case 10: {
                Url = input.ReadString();
                break;
              }
              case 18: {
                Port = input.ReadString();
                break;
              }
            }
          }
        }

      }

      /// <summary>
      /// The numeric values are what goes on the wire; None is 0, the default that Settings skips
      /// when writing. OriginalName keeps the schema's spelling of each name, which the library's
      /// JSON formatting uses.
      /// </summary>
      public enum ShowPromptOption {
        [pbr::OriginalName("NONE")] None = 0,
        [pbr::OriginalName("KNOWN_BAD_ONLY")] KnownBadOnly = 1,
        [pbr::OriginalName("KNOWN_BAD_AND_UNKNOWN")] KnownBadAndUnknown = 2,
        [pbr::OriginalName("ALL_LINKS")] AllLinks = 3,
        [pbr::OriginalName("OBSERVE_ONLY")] ObserveOnly = 4,
      }

    }
    #endregion

  }

}

#endregion Designer generated code
