/*
 * Defines three protobuf message classes for gRPC calls: a request that carries only an account
 * number, a request that carries an account number plus a nested Settings message, and a response
 * that carries a nested DomainList with a page number and a total page count. Each class
 * serializes through InternalWriteTo, which writes only non-default fields in field-number order.
 * CalculateSize repeats those same presence checks so that the length prefixes match the bytes
 * written. Parsing goes through the static Parser or MergeFrom(CodedInputStream), which loop over
 * tags and send unrecognized ones into _unknownFields so they survive a round trip.
 * MergeFrom(other) overwrites scalars only when the source value is nonzero and merges nested
 * messages recursively, so a merge can never reset a field to zero.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QuadaVia.SecondChance.Rpc {
#region Messages
/// <summary>GetSettings grpc request</summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed class GetSettingsRequest : pb::IMessage<GetSettingsRequest>
    , pb::IBufferMessage
{
  /// <summary>
  /// One shared parser whose factory builds a fresh empty message for each parse; it is static and
  /// readonly, so every use of Parser goes through this instance.
  /// </summary>
  private static readonly pb::MessageParser<GetSettingsRequest> _parser = new pb::MessageParser<GetSettingsRequest>(() => new GetSettingsRequest());
  /// <summary>
  /// Holds fields whose tags this class does not recognize and stays null until one is read or
  /// merged; Equals, GetHashCode, CalculateSize and InternalWriteTo all include it, so such data is
  /// kept and re-emitted.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<GetSettingsRequest> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Finds this message's descriptor by its position (13) in the file descriptor's message list,
    // so this index must stay in step with the order of messages in the schema.
    get { return global::QuadaVia.SecondChance.Rpc.SecondchanceReflection.Descriptor.MessageTypes[13]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GetSettingsRequest() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GetSettingsRequest(GetSettingsRequest other) : this() {
    // Copies the scalar directly and clones the unknown fields, so the copy shares no mutable
    // state with the source.
    accountid_ = other.accountid_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public GetSettingsRequest Clone() {
    return new GetSettingsRequest(this);
  }

  /// <summary>Field number for the "accountid" field.</summary>
  public const int AccountidFieldNumber = 1;
  /// <summary>
  /// A proto3 scalar whose default is zero, and zero is never written, so after parsing a zero
  /// account id cannot be told apart from an absent one.
  /// </summary>
  private uint accountid_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public uint Accountid {
    get { return accountid_; }
    set {
      accountid_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as GetSettingsRequest);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(GetSettingsRequest other) {
    // A null argument is never equal; this branch also catches the failed cast from
    // Equals(object).
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Accountid != other.Accountid) return false;
    // The static object.Equals treats two null unknown-field sets as equal, so messages without
    // unknown data compare on their declared fields alone.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    // The hash starts at 1 and XORs in only non-default values, so a zero field adds nothing, just
    // as it adds nothing on the wire.
    if (Accountid != 0) hash ^= Accountid.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    // Produces the JSON diagnostic form of the message rather than the binary form.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    // WriteRawMessage calls back into InternalWriteTo below, so field output is defined in one
    // place.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    if (Accountid != 0) {
      // Tag 8 is (field 1 << 3) | wire type 0, a varint.
      output.WriteRawTag(8);
      output.WriteUInt32(Accountid);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (Accountid != 0) {
      // One byte for the tag plus the varint length; for example, Accountid 300 needs 2 varint
      // bytes, so the field costs 3 bytes, and this must match what InternalWriteTo emits.
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Accountid);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(GetSettingsRequest other) {
    if (other == null) {
      return;
    }
    // A zero source value is treated as unset and leaves the current value in place.
    if (other.Accountid != 0) {
      Accountid = other.Accountid;
    }
    // Returns a combined set, which may be null when neither side has unknown fields, so the
    // result must be assigned back.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of input, which ends the loop; fields may arrive in any order
    // and repeat, and the last scalar value wins.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Any tag not handled below, including a known field sent with an unexpected wire type,
          // is stored instead of dropped.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 8: {
          Accountid = input.ReadUInt32();
          break;
        }
      }
    }
  }

}

/// <summary>SaveSettings grpc request</summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed class SaveSettingsRequest : pb::IMessage<SaveSettingsRequest>
    , pb::IBufferMessage
{
  private static readonly pb::MessageParser<SaveSettingsRequest> _parser = new pb::MessageParser<SaveSettingsRequest>(() => new SaveSettingsRequest());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<SaveSettingsRequest> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::QuadaVia.SecondChance.Rpc.SecondchanceReflection.Descriptor.MessageTypes[14]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public SaveSettingsRequest() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public SaveSettingsRequest(SaveSettingsRequest other) : this() {
    accountid_ = other.accountid_;
    // Deep-clones the nested message, so editing the copy's Settings never changes the source.
    settings_ = other.settings_ != null ? other.settings_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public SaveSettingsRequest Clone() {
    return new SaveSettingsRequest(this);
  }

  /// <summary>Field number for the "accountid" field.</summary>
  public const int AccountidFieldNumber = 1;
  private uint accountid_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public uint Accountid {
    get { return accountid_; }
    set {
      accountid_ = value;
    }
  }

  /// <summary>Field number for the "settings" field.</summary>
  public const int SettingsFieldNumber = 2;
  /// <summary>
  /// For a message field, presence is tracked by null rather than by a zero value; null means
  /// absent and nothing is written.
  /// </summary>
  private global::QuadaVia.SecondChance.Rpc.Settings settings_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::QuadaVia.SecondChance.Rpc.Settings Settings {
    get { return settings_; }
    set {
      settings_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as SaveSettingsRequest);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(SaveSettingsRequest other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Accountid != other.Accountid) return false;
    // object.Equals returns true when both are null and otherwise defers to Settings.Equals, so
    // nested content is compared by value.
    if (!object.Equals(Settings, other.Settings)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    if (Accountid != 0) hash ^= Accountid.GetHashCode();
    // Tests the backing field so that a null Settings is skipped before GetHashCode is called on
    // it.
    if (settings_ != null) hash ^= Settings.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    if (Accountid != 0) {
      output.WriteRawTag(8);
      output.WriteUInt32(Accountid);
    }
    if (settings_ != null) {
      // Tag 18 is (field 2 << 3) | wire type 2, length-delimited; WriteMessage writes the nested
      // size first and then its bytes.
      output.WriteRawTag(18);
      output.WriteMessage(Settings);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (Accountid != 0) {
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Accountid);
    }
    if (settings_ != null) {
      // ComputeMessageSize counts both the nested length prefix and the content; the extra 1 is
      // the tag byte.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Settings);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(SaveSettingsRequest other) {
    if (other == null) {
      return;
    }
    if (other.Accountid != 0) {
      Accountid = other.Accountid;
    }
    if (other.settings_ != null) {
      // An empty Settings is created only when none exists yet, so existing values survive and the
      // nested object is changed in place, not replaced.
      if (settings_ == null) {
        Settings = new global::QuadaVia.SecondChance.Rpc.Settings();
      }
      Settings.MergeFrom(other.Settings);
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 8: {
          Accountid = input.ReadUInt32();
          break;
        }
        case 18: {
          // When field 2 appears more than once in the input, each occurrence merges into the same
          // Settings instead of replacing it, as protobuf requires for embedded messages.
          if (settings_ == null) {
            Settings = new global::QuadaVia.SecondChance.Rpc.Settings();
          }
          input.ReadMessage(Settings);
          break;
        }
      }
    }
  }

}

/// <summary>The grpc response message containing the DomainList.</summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
public sealed class DomainListResponse : pb::IMessage<DomainListResponse>
    , pb::IBufferMessage
{
  private static readonly pb::MessageParser<DomainListResponse> _parser = new pb::MessageParser<DomainListResponse>(() => new DomainListResponse());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<DomainListResponse> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Descriptor index 12 in the same file-level list; it must follow the schema's message order.
    get { return global::QuadaVia.SecondChance.Rpc.SecondchanceReflection.Descriptor.MessageTypes[12]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public DomainListResponse() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public DomainListResponse(DomainListResponse other) : this() {
    // Deep-clones the nested list when present and copies the two counters by value.
    domains_ = other.domains_ != null ? other.domains_.Clone() : null;
    page_ = other.page_;
    totalpages_ = other.totalpages_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public DomainListResponse Clone() {
    return new DomainListResponse(this);
  }

  /// <summary>Field number for the "domains" field.</summary>
  public const int DomainsFieldNumber = 1;
  /// <summary>
  /// Null means no list was sent; a present but empty list is still written as a zero-length nested
  /// message.
  /// </summary>
  private global::QuadaVia.SecondChance.Rpc.DomainList domains_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::QuadaVia.SecondChance.Rpc.DomainList Domains {
    get { return domains_; }
    set {
      domains_ = value;
    }
  }

  /// <summary>Field number for the "page" field.</summary>
  public const int PageFieldNumber = 2;
  /// <summary>
  /// Page and total count are plain proto3 scalars, so a page value of 0 is never sent and reads
  /// back as 0.
  /// </summary>
  private uint page_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public uint Page {
    get { return page_; }
    set {
      page_ = value;
    }
  }

  /// <summary>Field number for the "totalpages" field.</summary>
  public const int TotalpagesFieldNumber = 3;
  private uint totalpages_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public uint Totalpages {
    get { return totalpages_; }
    set {
      totalpages_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as DomainListResponse);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(DomainListResponse other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Compares the nested list by value first, then the counters, then the unknown fields; any
    // difference returns false.
    if (!object.Equals(Domains, other.Domains)) return false;
    if (Page != other.Page) return false;
    if (Totalpages != other.Totalpages) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    if (domains_ != null) hash ^= Domains.GetHashCode();
    if (Page != 0) hash ^= Page.GetHashCode();
    if (Totalpages != 0) hash ^= Totalpages.GetHashCode();
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    if (domains_ != null) {
      // Tag 10 is field 1 with wire type 2, length-delimited, for the nested DomainList.
      output.WriteRawTag(10);
      output.WriteMessage(Domains);
    }
    if (Page != 0) {
      // Tag 16 is (2 << 3) | 0, a varint for Page.
      output.WriteRawTag(16);
      output.WriteUInt32(Page);
    }
    if (Totalpages != 0) {
      // Tag 24 is (3 << 3) | 0, a varint for Totalpages.
      output.WriteRawTag(24);
      output.WriteUInt32(Totalpages);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (domains_ != null) {
      // The same presence tests as InternalWriteTo keep the computed size equal to the bytes
      // written; if a field is added to one method, it must be added to the other.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Domains);
    }
    if (Page != 0) {
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Page);
    }
    if (Totalpages != 0) {
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Totalpages);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(DomainListResponse other) {
    if (other == null) {
      return;
    }
    if (other.domains_ != null) {
      // Merges into the existing list, creating it only when missing, so this response's current
      // domains are combined with the other's, not overwritten.
      if (domains_ == null) {
        Domains = new global::QuadaVia.SecondChance.Rpc.DomainList();
      }
      Domains.MergeFrom(other.Domains);
    }
    if (other.Page != 0) {
      Page = other.Page;
    }
    // Only nonzero counters overwrite, so merging a response whose Totalpages is 0 leaves this
    // response's value in place.
    if (other.Totalpages != 0) {
      Totalpages = other.Totalpages;
    }
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          // Repeated field-1 records merge into one DomainList object, matching MergeFrom(other).
          if (domains_ == null) {
            Domains = new global::QuadaVia.SecondChance.Rpc.DomainList();
          }
          input.ReadMessage(Domains);
          break;
        }
        case 16: {
          Page = input.ReadUInt32();
          break;
        }
        case 24: {
          // A later tag 24 in the same input replaces an earlier Totalpages value.
          Totalpages = input.ReadUInt32();
          break;
        }
      }
    }
  }

}

#endregion
}

#endregion Designer generated code
