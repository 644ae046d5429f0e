using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.Networking;
using BELROREL.Network;

namespace BELROREL
{
  public static class TR
  {
    /// <summary>Calls back on the player loop when the request ends: the parsed body, or why it failed.</summary>
    public static void Send(UnityWebRequestAsyncOperation request, Action<JToken> onSuccess, Action<eErrorSymbol> onFail)
    {
      request.completed += _ =>
      {
        if (request.webRequest.error != null) { onFail(eErrorSymbol.NETWORK_ERROR); return; }

        JToken data;
        try { data = JToken.Parse(request.webRequest.downloadHandler.text); }
        catch (JsonException) { onFail(eErrorSymbol.DATA_ERROR); return; }

        onSuccess(data);
      };
    }

    /// <summary>The token as T, or null where it doesn't fit T.</summary>
    public static T TryParseJObject<T>(JToken data) where T : class
    {
      try { return data.ToObject<T>(); }
      catch (Exception) { return null; }
    }
  }
}
