/*
 * Keeps named string pairs and positional strings in two collections that callers fill through
 * getter-only properties.
 */
using System;
using System.Collections.Generic;

namespace EvbeTra.Utility {
  public class CommandArgs {
    /// <summary>
    /// Keys are case-sensitive and unique, so Add throws on a repeated key while the indexer
    /// overwrites it.
    /// </summary>
    private Dictionary<String, String> mArgPairs = new Dictionary<String, String>();
    private List<String> mParams = new List<String>();

    public Dictionary<String, String> ArgPairs {
      get {
        return mArgPairs;
      }
    }

    public List<String> Params {
      get {
        return mParams;
      }
    }
  }
}
