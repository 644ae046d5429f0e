/*
 * Builds a POST request: the URL is fixed at construction, AddField calls chain on one shared
 * form, and SendPostWebRequest posts every field added so far.
 */
using UnityEngine.Networking;

namespace BELROREL.Network
{
  public enum eErrorSymbol
  {
    NETWORK_ERROR,
    DATA_ERROR,
  }

  public class NetworkWebApi
  {
    private readonly string _url;
    private readonly WWWForm _form = new WWWForm();

    public NetworkWebApi(string url) { _url = url; }

    public NetworkWebApi AddField(string name, int value)
    {
      _form.AddField(name, value);
      return this;
    }

    public UnityWebRequestAsyncOperation SendPostWebRequest()
    {
      return UnityWebRequest.Post(_url, _form).SendWebRequest();
    }
  }
}
