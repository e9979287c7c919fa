/*
 * Protobuf-generated enum of the dispositions the RPC layer reports, from Unknown through
 * InvalidUrl; OriginalName keeps each proto name, and the numbers are the values sent on the wire.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QuadaVia.SecondChance.Rpc {
  #region Enums
  public enum Disposition {
    [pbr::OriginalName("UNKNOWN")] Unknown = 0,
    [pbr::OriginalName("KNOWN_GOOD")] KnownGood = 1,
    [pbr::OriginalName("KNOWN_BAD")] KnownBad = 2,
    [pbr::OriginalName("PHISHING_TEST")] PhishingTest = 3,
    [pbr::OriginalName("INVALID_URL")] InvalidUrl = 4,
  }

  #endregion

}

#endregion Designer generated code
