#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbd = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QuadaVia.SecondChance.Rpc {

  /// <summary>Holder for reflection information generated from rpc/secondchance.proto</summary>
  public static class SecondchanceReflection {
    #region Descriptor
    /// <summary>File descriptor for rpc/secondchance.proto</summary>
    public static pbd::FileDescriptor Descriptor {
      // Returns the field filled in by the static constructor, and the CLR runs that constructor
      // before this getter. If the constructor threw, this access and every later access to the
      // class throws TypeInitializationException and never returns null.
      get { return descriptor; }
    }
    /// <summary>
    /// Written in one place only, the static constructor, and no setter exposes it, so the instance
    /// does not change for the life of the AppDomain.
    /// </summary>
    private static pbd::FileDescriptor descriptor;

    /// <summary>
    /// The CLR runs this once per AppDomain, holds off other threads until it finishes, and does so
    /// before the first access to any static member. Callers need no locking or explicit set-up
    /// call. A failure here, such as a FormatException from decoding or a descriptor that does not
    /// match the CLR table, leaves the whole class unusable.
    /// </summary>
    static SecondchanceReflection() {
      // The chunks are joined in the order written and then decoded as a single Base64 string. The
      // split into short literals only keeps the lines short and does not change the bytes.
      // Editing, dropping or reordering any chunk changes the decoded bytes, which then either
      // fail Base64 decoding with a FormatException or produce a descriptor that no longer lines
      // up with the CLR type table below.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChZScGMvc2Vjb25kY2hhbmNlLnByb3RvEgNwa2ciBwoFRW1wdHkiKAoTR2V0",
            "QWdlbnRMaXN0UmVxdWVzdBIRCglhY2NvdW50aWQYASABKA0iOAoTUmVtb3Zl",
            "RG9tYWluUmVxdWVzdBIRCglhY2NvdW50aWQYASABKA0SDgoGZG9tYWluGAIg",
            "ASgJIlwKFVNhdmVEb21haW5MaXN0UmVxdWVzdBIRCglhY2NvdW50aWQYASAB",
            "KA0SHQoEbGlzdBgCIAEoCzIPLnBrZy5Eb21haW5MaXN0EhEKCW92ZXJ3cml0",
            "ZRgDIAEoCCJIChREZWxldGVEb21haW5zUmVxdWVzdBIRCglhY2NvdW50aWQY",
            "ASABKA0SHQoEbGlzdBgCIAEoCzIPLnBrZy5Eb21haW5MaXN0IkgKFFVwZGF0",
            "ZURvbWFpbnNSZXF1ZXN0EhEKCWFjY291bnRpZBgBIAEoDRIdCgRsaXN0GAIg",
            "ASgLMg8ucGtnLkRvbWFpbkxpc3QiKQoUR2V0TGljZW5zZUtleVJlcXVlc3QS",
            "EQoJYWNjb3VudGlkGAEgASgNIigKEkxpY2Vuc2VLZXlSZXNwb25zZRISCgps",
            "aWNlbnNla2V5GAEgASgJImYKFUdldERvbWFpbnNMaXN0UmVxdWVzdBIRCglh",
            "Y2NvdW50aWQYASABKA0SDwoHcGVycGFnZRgCIAEoDRIMCgRwYWdlGAMgASgN",
            "EhsKBmZpbHRlchgEIAEoCzILLnBrZy5GaWx0ZXIiPAoGRmlsdGVyEiEKBnN0",
            "YXR1cxgBIAEoDjIRLnBrZy5Qcm9tcHRTdGF0dXMSDwoHcGF0dGVybhgCIAEo",
            "CSI7CgZEb21haW4SDgoGZG9tYWluGAEgASgJEiEKBnN0YXR1cxgCIAEoDjIR",
            "LnBrZy5Qcm9tcHRTdGF0dXMiKgoKRG9tYWluTGlzdBIcCgdkb21haW5zGAEg",
            "AygLMgsucGtnLkRvbWFpbiJYChJEb21haW5MaXN0UmVzcG9uc2USIAoHZG9t",
            "YWlucxgBIAEoCzIPLnBrZy5Eb21haW5MaXN0EgwKBHBhZ2UYAiABKA0SEgoK",
            "dG90YWxwYWdlcxgDIAEoDSInChJHZXRTZXR0aW5nc1JlcXVlc3QSEQoJYWNj",
            "b3VudGlkGAEgASgNIkkKE1NhdmVTZXR0aW5nc1JlcXVlc3QSEQoJYWNjb3Vu",
            "dGlkGAEgASgNEh8KCHNldHRpbmdzGAIgASgLMg0ucGtnLlNldHRpbmdzIo8B",
            "Cg1PU1ZlcnNpb25JbmZvEg0KBW1ham9yGAEgASgNEg0KBW1pbm9yGAIgASgN",
            "EhMKC2J1aWxkTnVtYmVyGAMgASgNEhcKD3NlcnZpY2VQYWNrTmFtZRgEIAEo",
            "CRIYChBzZXJ2aWNlUGFja01ham9yGAUgASgNEhgKEHNlcnZpY2VQYWNrTWlu",
            "b3IYBiABKA0izgEKBkRldmljZRILCgN1aWQYASABKAkSDAoEbmFtZRgCIAEo",
            "CRIpCg1vc1ZlcnNpb25JbmZvGAMgASgLMhIucGtnLk9TVmVyc2lvbkluZm8S",
            "EAoIb3NMb2NhbGUYBCABKAkSFAoMYWdlbnRWZXJzaW9uGAUgASgJEg8KB2Jy",
            "b3dzZXIYBiABKAkSFgoOYnJvd3NlclZlcnNpb24YByABKAkSEgoKbWFpbENs",
            "aWVudBgIIAEoCRIZChFtYWlsQ2xpZW50VmVyc2lvbhgJIAEoCSLICwoIU2V0",
            "dGluZ3MSNQoUYmFkTWVzc2FnZUJhbm5lclRleHQYASABKAsyFy5wa2cuU2V0",
            "dGluZ3MuQ29tcG9uZW50EjUKFGJhZE1lc3NhZ2VQcm9tcHRUZXh0GAIgASgL",
            "MhcucGtnLlNldHRpbmdzLkNvbXBvbmVudBIwCg9iYWRQdW55Y29kZVRleHQY",
            "AyABKAsyFy5wa2cuU2V0dGluZ3MuQ29tcG9uZW50EjcKFmJhZFJldmVyc2VQ",
            "dW55Y29kZVRleHQYBCABKAsyFy5wa2cuU2V0dGluZ3MuQ29tcG9uZW50EjQK",
            "E2JhZFJlbWVtYmVyQ2hlY2tCb3gYBSABKAsyFy5wa2cuU2V0dGluZ3MuQ29t",
            "cG9uZW50EiwKC2JhZEluZm9MaW5rGAYgASgLMhcucGtnLlNldHRpbmdzLkNv",
            "bXBvbmVudBIvCg5iYWRBbGxvd0J1dHRvbhgHIAEoCzIXLnBrZy5TZXR0aW5n",
            "cy5Db21wb25lbnQSNgoVYmFkVHVybkJhY2tUaW1lQnV0dG9uGAggASgLMhcu",
            "cGtnLlNldHRpbmdzLkNvbXBvbmVudBI1ChR1bmtNZXNzYWdlQmFubmVyVGV4",
            "dBgJIAEoCzIXLnBrZy5TZXR0aW5ncy5Db21wb25lbnQSNQoUdW5rTWVzc2Fn",
            "ZVByb21wdFRleHQYCiABKAsyFy5wa2cuU2V0dGluZ3MuQ29tcG9uZW50EjAK",
            "D3Vua1B1bnljb2RlVGV4dBgLIAEoCzIXLnBrZy5TZXR0aW5ncy5Db21wb25l",
            "bnQSNwoWdW5rUmV2ZXJzZVB1bnljb2RlVGV4dBgMIAEoCzIXLnBrZy5TZXR0",
            "aW5ncy5Db21wb25lbnQSNAoTdW5rUmVtZW1iZXJDaGVja0JveBgNIAEoCzIX",
            "LnBrZy5TZXR0aW5ncy5Db21wb25lbnQSLAoLdW5rSW5mb0xpbmsYDiABKAsy",
            "Fy5wa2cuU2V0dGluZ3MuQ29tcG9uZW50Ei8KDnVua0FsbG93QnV0dG9uGA8g",
            "ASgLMhcucGtnLlNldHRpbmdzLkNvbXBvbmVudBI2ChV1bmtUdXJuQmFja1Rp",
            "bWVCdXR0b24YECABKAsyFy5wa2cuU2V0dGluZ3MuQ29tcG9uZW50EjQKE3Vu",
            "d2luZGluZ1Byb21wdFRleHQYGSABKAsyFy5wa2cuU2V0dGluZ3MuQ29tcG9u",
            "ZW50EjUKFGF0dGFjaG1lbnRQcm9tcHRUZXh0GBogASgLMhcucGtnLlNldHRp",
            "bmdzLkNvbXBvbmVudBI5ChFzaG93UHJvbXB0T3B0aW9ucxgRIAEoDjIeLnBr",
            "Zy5TZXR0aW5ncy5TaG93UHJvbXB0T3B0aW9uEi4KC2NsaWVudFByb3h5GBIg",
            "ASgLMhkucGtnLlNldHRpbmdzLkNsaWVudFByb3h5EhEKCWFub255bWl6ZRgT",
            "IAEoCBIdChVwcm9tcHRPbkludGVybmFsSG9zdHMYFCABKAgSHgoWcHJvbXB0",
            "Rm9yUGhpc2hpbmdUZXN0cxgVIAEoCBIQCgh1c2VPcmlvbhgWIAEoCBIYChB1",
            "bndyYXBTaG9ydGVuZXJzGBcgASgIEhcKD3Vud3JhcFJld3JpdGVycxgYIAEo",
            "CBppCglDb21wb25lbnQSDAoEdGV4dBgBIAEoCRIXCg9mb3JlZ3JvdW5kQ29s",
            "b3IYAiABKAkSFwoPYmFja2dyb3VuZENvbG9yGAMgASgJEg8KB3Zpc2libGUY",
            "BCABKAgSCwoDdXJsGAUgASgJGigKC0NsaWVudFByb3h5EgsKA3VybBgBIAEo",
            "CRIMCgRwb3J0GAIgASgJImwKEFNob3dQcm9tcHRPcHRpb24SCAoETk9ORRAA",
            "EhIKDktOT1dOX0JBRF9PTkxZEAESGQoVS05PV05fQkFEX0FORF9VTktOT1dO",
            "EAISDQoJQUxMX0xJTktTEAMSEAoMT0JTRVJWRV9PTkxZEAQiZwoJQXV0aFRv",
            "a2VuEg0KBXRva2VuGAEgASgJEhYKDnRva2VuRXhwaXJlc0F0GAIgASgJEhQK",
            "DHJlZnJlc2hUb2tlbhgDIAEoCRIdChVyZWZyZXNoVG9rZW5FeHBpcmVzQXQY",
            "BCABKAkiQgoPUmVnaXN0ZXJSZXF1ZXN0EhIKCmxpY2Vuc2VLZXkYASABKAkS",
            "GwoGZGV2aWNlGAIgASgLMgsucGtnLkRldmljZSJGCg1SZWdpc3RlclJlcGx5",
            "EhIKCmVuZHBvaW50SUQYASABKA0SIQoJYXV0aFRva2VuGAIgASgLMg4ucGtn",
            "LkF1dGhUb2tlbiInChFVbnJlZ2lzdGVyUmVxdWVzdBISCgplbmRwb2ludElE",
            "GAEgASgNIjYKD1VucmVnaXN0ZXJSZXBseRISCgplbmRwb2ludElEGAEgASgN",
            "Eg8KB21lc3NhZ2UYAiABKAkiOAoMQ2hlY2tSZXF1ZXN0EhIKCmVuZHBvaW50",
            "SUQYASABKA0SFAoMc2V0dGluZ3NFdGFnGAIgASgJIosBCgpDaGVja1JlcGx5",
            "EhIKCmVuZHBvaW50SUQYASABKA0SDwoHbWVzc2FnZRgCIAEoCRIfCghzZXR0",
            "aW5ncxgDIAEoCzINLnBrZy5TZXR0aW5ncxIUCgxzZXR0aW5nc0V0YWcYBCAB",
            "KAkSIQoJYXV0aFRva2VuGAUgASgLMg4ucGtnLkF1dGhUb2tlbiJ8ChJEaXNw",
            "b3NpdGlvblJlcXVlc3QSCwoDdXJsGAEgASgJEhQKDHNldHRpbmdzRXRhZxgC",
            "IAEoCRIQCgh1c2VPcmlvbhgDIAEoCBIYChB1bndyYXBTaG9ydGVuZXJzGAQg",
            "ASgIEhcKD3Vud3JhcFJld3JpdGVycxgFIAEoCCK/AgoQRGlzcG9zaXRpb25S",
            "ZXBseRIuCgd1cmxJbmZvGAEgASgLMh0ucGtnLkRpc3Bvc2l0aW9uUmVwbHku",
            "VVJMSW5mbxIqChBhZG1pbkRpc3Bvc2l0aW9uGAIgASgOMhAucGtnLkRpc3Bv",
            "c2l0aW9uEigKDmtiNERpc3Bvc2l0aW9uGAMgASgOMhAucGtnLkRpc3Bvc2l0",
            "aW9uEh8KCHNldHRpbmdzGAQgASgLMg0ucGtnLlNldHRpbmdzEhQKDHNldHRp",
            "bmdzRXRhZxgFIAEoCRILCgN1cmwYBiABKAkaYQoHVVJMSW5mbxIOCgZzY2hl",
            "bWUYASABKAkSDAoEaG9zdBgCIAEoCRIMCgRwYXRoGAMgASgJEg0KBXF1ZXJ5",
            "GAQgASgJEgsKA21kNRgFIAEoCRIOCgZzaGEyNTYYBiABKAkiiAQKEVBvc3RB",
            "Y3Rpb25SZXF1ZXN0EgsKA3VybBgBIAEoCRIQCghzaG93blVybBgJIAEoCRIq",
            "ChBhZG1pbkRpc3Bvc2l0aW9uGAIgASgOMhAucGtnLkRpc3Bvc2l0aW9uEigK",
            "DmtiNERpc3Bvc2l0aW9uGAMgASgOMhAucGtnLkRpc3Bvc2l0aW9uEikKD3Vz",
            "ZXJEaXNwb3NpdGlvbhgEIAEoDjIQLnBrZy5EaXNwb3NpdGlvbhI3CgthY3Rp",
            "b25UYWtlbhgFIAEoDjIiLnBrZy5Qb3N0QWN0aW9uUmVxdWVzdC5BY3Rpb25U",
            "YWtlbhIXCgR1c2VyGAYgASgLMgkucGtnLlVzZXISFAoMaW50ZXJuYWxIb3N0",
            "GAcgASgIEhQKDG9ic2VydmVyTW9kZRgIIAEoCCLUAQoLQWN0aW9uVGFrZW4S",
            "CAoETk9ORRAAEg0KCUNPTlRJTlVFRBAGEgsKB0FCT1JURUQQBxIXChNDT05U",
            "SU5VRURfTk9fUFJPTVBUEAgSFQoRQUJPUlRFRF9OT19QUk9NUFQQCSIECAEQ",
            "ASIECAIQAiIECAMQAyIECAQQBCIECAUQBSoQQURNSU5fS05PV05fR09PRCoO",
            "S0I0X0tOT1dOX0dPT0QqD1VTRVJfS05PV05fR09PRCoPQURNSU5fS05PV05f",
            "QkFEKg1LQjRfS05PV05fQkFEIiwKCEFwaUVycm9yEg0KBWVycm9yGAEgASgJ",
            "EhEKCWVycm9yQ29kZRgCIAEoDSI8CgRVc2VyEgwKBGd1aWQYASABKAkSEQoJ",
            "bG9naW5OYW1lGAIgASgJEhMKC2Rpc3BsYXlOYW1lGAMgASgJKiUKDFByb21w",
            "dFN0YXR1cxIKCgZBTFdBWVMQABIJCgVORVZFUhABKl0KC0Rpc3Bvc2l0aW9u",
            "EgsKB1VOS05PV04QABIOCgpLTk9XTl9HT09EEAESDQoJS05PV05fQkFEEAIS",
            "EQoNUEhJU0hJTkdfVEVTVBADEg8KC0lOVkFMSURfVVJMEARCG6oCGEtub3dC",
            "ZTQuU2Vjb25kQ2hhbmNlLlJwY2IGcHJvdG8z"));
      // The empty FileDescriptor array tells the runtime that no other files are needed, so every
      // message or enum a field refers to must be described in these bytes. The outer
      // GeneratedClrTypeInfo lists top-level enums first, PromptStatus then Disposition, and then
      // the messages. Entries are matched by position against the descriptor's declaration order,
      // so inserting, removing or reordering one would attach a parser and property names to the
      // wrong message.
      descriptor = pbd::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbd::FileDescriptor[] { },
          new pbd::GeneratedClrTypeInfo(new[] {typeof(global::QuadaVia.SecondChance.Rpc.PromptStatus), typeof(global::QuadaVia.SecondChance.Rpc.Disposition), }, new pbd::GeneratedClrTypeInfo[] {
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.Empty), global::QuadaVia.SecondChance.Rpc.Empty.Parser, null, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.GetAgentListRequest), global::QuadaVia.SecondChance.Rpc.GetAgentListRequest.Parser, new[]{ "Accountid" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.RemoveDomainRequest), global::QuadaVia.SecondChance.Rpc.RemoveDomainRequest.Parser, new[]{ "Accountid", "Domain" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.SaveDomainListRequest), global::QuadaVia.SecondChance.Rpc.SaveDomainListRequest.Parser, new[]{ "Accountid", "List", "Overwrite" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.DeleteDomainsRequest), global::QuadaVia.SecondChance.Rpc.DeleteDomainsRequest.Parser, new[]{ "Accountid", "List" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.UpdateDomainsRequest), global::QuadaVia.SecondChance.Rpc.UpdateDomainsRequest.Parser, new[]{ "Accountid", "List" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.GetLicenseKeyRequest), global::QuadaVia.SecondChance.Rpc.GetLicenseKeyRequest.Parser, new[]{ "Accountid" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.LicenseKeyResponse), global::QuadaVia.SecondChance.Rpc.LicenseKeyResponse.Parser, new[]{ "Licensekey" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.GetDomainsListRequest), global::QuadaVia.SecondChance.Rpc.GetDomainsListRequest.Parser, new[]{ "Accountid", "Perpage", "Page", "Filter" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.Filter), global::QuadaVia.SecondChance.Rpc.Filter.Parser, new[]{ "Status", "Pattern" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.Domain), global::QuadaVia.SecondChance.Rpc.Domain.Parser, new[]{ "Domain_", "Status" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.DomainList), global::QuadaVia.SecondChance.Rpc.DomainList.Parser, new[]{ "Domains" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.DomainListResponse), global::QuadaVia.SecondChance.Rpc.DomainListResponse.Parser, new[]{ "Domains", "Page", "Totalpages" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.GetSettingsRequest), global::QuadaVia.SecondChance.Rpc.GetSettingsRequest.Parser, new[]{ "Accountid" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.SaveSettingsRequest), global::QuadaVia.SecondChance.Rpc.SaveSettingsRequest.Parser, new[]{ "Accountid", "Settings" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.OSVersionInfo), global::QuadaVia.SecondChance.Rpc.OSVersionInfo.Parser, new[]{ "Major", "Minor", "BuildNumber", "ServicePackName", "ServicePackMajor", "ServicePackMinor" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.Device), global::QuadaVia.SecondChance.Rpc.Device.Parser, new[]{ "Uid", "Name", "OsVersionInfo", "OsLocale", "AgentVersion", "Browser", "BrowserVersion", "MailClient", "MailClientVersion" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.Settings), global::QuadaVia.SecondChance.Rpc.Settings.Parser, new[]{ "BadMessageBannerText", "BadMessagePromptText", "BadPunycodeText", "BadReversePunycodeText", "BadRememberCheckBox", "BadInfoLink", "BadAllowButton", "BadTurnBackTimeButton", "UnkMessageBannerText", "UnkMessagePromptText", "UnkPunycodeText", "UnkReversePunycodeText", "UnkRememberCheckBox", "UnkInfoLink", "UnkAllowButton", "UnkTurnBackTimeButton", "UnwindingPromptText", "AttachmentPromptText", "ShowPromptOptions", "ClientProxy", "Anonymize", "PromptOnInternalHosts", "PromptForPhishingTests", "UseOrion", "UnwrapShorteners", "UnwrapRewriters" }, null, new[]{ typeof(global::QuadaVia.SecondChance.Rpc.Settings.Types.ShowPromptOption) }, null, new pbd::GeneratedClrTypeInfo[] { new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.Settings.Types.Component), global::QuadaVia.SecondChance.Rpc.Settings.Types.Component.Parser, new[]{ "Text", "ForegroundColor", "BackgroundColor", "Visible", "Url" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.Settings.Types.ClientProxy), global::QuadaVia.SecondChance.Rpc.Settings.Types.ClientProxy.Parser, new[]{ "Url", "Port" }, null, null, null)}),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.AuthToken), global::QuadaVia.SecondChance.Rpc.AuthToken.Parser, new[]{ "Token", "TokenExpiresAt", "RefreshToken", "RefreshTokenExpiresAt" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.RegisterRequest), global::QuadaVia.SecondChance.Rpc.RegisterRequest.Parser, new[]{ "LicenseKey", "Device" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.RegisterReply), global::QuadaVia.SecondChance.Rpc.RegisterReply.Parser, new[]{ "EndpointID", "AuthToken" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.UnregisterRequest), global::QuadaVia.SecondChance.Rpc.UnregisterRequest.Parser, new[]{ "EndpointID" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.UnregisterReply), global::QuadaVia.SecondChance.Rpc.UnregisterReply.Parser, new[]{ "EndpointID", "Message" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.CheckRequest), global::QuadaVia.SecondChance.Rpc.CheckRequest.Parser, new[]{ "EndpointID", "SettingsEtag" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.CheckReply), global::QuadaVia.SecondChance.Rpc.CheckReply.Parser, new[]{ "EndpointID", "Message", "Settings", "SettingsEtag", "AuthToken" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.DispositionRequest), global::QuadaVia.SecondChance.Rpc.DispositionRequest.Parser, new[]{ "Url", "SettingsEtag", "UseOrion", "UnwrapShorteners", "UnwrapRewriters" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.DispositionReply), global::QuadaVia.SecondChance.Rpc.DispositionReply.Parser, new[]{ "UrlInfo", "AdminDisposition", "Kb4Disposition", "Settings", "SettingsEtag", "Url" }, null, null, new pbd::GeneratedClrTypeInfo[] { new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.DispositionReply.Types.URLInfo), global::QuadaVia.SecondChance.Rpc.DispositionReply.Types.URLInfo.Parser, new[]{ "Scheme", "Host", "Path", "Query", "Md5", "Sha256" }, null, null, null)}),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.PostActionRequest), global::QuadaVia.SecondChance.Rpc.PostActionRequest.Parser, new[]{ "Url", "ShownUrl", "AdminDisposition", "Kb4Disposition", "UserDisposition", "ActionTaken", "User", "InternalHost", "ObserverMode" }, null, new[]{ typeof(global::QuadaVia.SecondChance.Rpc.PostActionRequest.Types.ActionTaken) }, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.ApiError), global::QuadaVia.SecondChance.Rpc.ApiError.Parser, new[]{ "Error", "ErrorCode" }, null, null, null),
            new pbd::GeneratedClrTypeInfo(typeof(global::QuadaVia.SecondChance.Rpc.User), global::QuadaVia.SecondChance.Rpc.User.Parser, new[]{ "Guid", "LoginName", "DisplayName" }, null, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
