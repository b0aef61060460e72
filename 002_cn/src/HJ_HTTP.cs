/*
 * Fetches a game-server address over HTTP for a platform number and hands it to the socket layer.
 * StartHTTPConnect resets the retry count and starts the GET coroutine on the first gate URL. A
 * failed request waits and retries on the next URL in rotation, and repeated failures end in
 * wwwNoConnet. A successful reply goes to SetJfSocket, which acts on the JSON "code". The address
 * is stored in JFSocket and the game continues, or the logo scene is torn down and a dialog shows
 * a maintenance notice or the server's message.
 */
using System.Collections;
using System;
using UnityEngine;
using MiniJSON;

public class HJ_HTTP : MonoBehaviour
{
	
	/// <summary>
	/// Returns the component registered by the most recent Awake; before any Awake it logs a
	/// warning and returns null.
	/// </summary>
	public static HJ_HTTP Instance
	{
		get
		{
			if(null== ms_http) 
			{
				Debug.LogWarning(" FuryScript Instance is null ");
				return null;
			}
			return ms_http;
		}
	}
	
	static HJ_HTTP ms_http = null;
	void Awake()
	{
		ms_http = this;
	}

    /// <summary>
    /// The platform number is appended to one of these as the channel query value, e.g. platform 3
    /// gives "...channel=3".
    /// </summary>
    public string[] m_HTTPIPs = {"http://203.0.113.10:8082/gate_address?channel=", 
                                    "http://203.0.113.11:8082/gate_address?channel="};

    private int m_Plat;
    private System.Collections.IDictionary jsonData;
    int nConnet = 5;
    int nCurConnent = 0;

    public void StartHTTPConnect(int nPlat)
    {
        Debug.Log("nPlat = " + nPlat);
        m_Plat = nPlat;
        nCurConnent = 0;
        StartCoroutine(GET(m_HTTPIPs[0] + nPlat.ToString()));
    }

    IEnumerator GET(string url)
    {
        WWW www = new WWW(url);
        yield return www;

        int nIndex = 0;

        if (www.error != null)
        {
            nCurConnent++;

            yield return new WaitForSeconds(1.5f);
            // The failure count picks the URL: the first failure gives 1 % 2 = 1 and retries the
            // second URL, the second gives 0 and retries the first, and the third stops retrying
            // and falls to wwwNoConnet.
            nIndex = nCurConnent % m_HTTPIPs.Length;

            if (nIndex < m_HTTPIPs.Length)
            {
                if (nCurConnent < 3)
                {
                    StartCoroutine(GET(m_HTTPIPs[nIndex] + m_Plat.ToString()));
                }
            }
            else
            {
                Debug.Log("error is :" + www.error);
            }
            if (nCurConnent >= 3)
            {
                wwwNoConnet();
            }
        }
        else
        {
            SetJfSocket(www.text);
        }
    }

    private void wwwNoConnet()
    {
        Utility.stepStatus = Utility.Status.BeginConnect_Two;
        Debug.Log("error is :");
        // Resets the count so a later StartHTTPConnect or retry cycle starts again from zero.
        nCurConnent = 0;
        // Requires a ClientServer component on the same GameObject.
        GetComponent<ClientServer>().WaitForCmd(2);
    }
	private void SetJfSocket(string text)
    {
        Debug.Log("request ok : " + text);
        jsonData = Json.Deserialize(text) as IDictionary;


        if (jsonData.Contains("code"))
        {
            // The code is parsed from its string form, so a JSON number or a numeric string both
            // work; non-numeric text makes Int32.Parse throw.
            if (Int32.Parse(jsonData["code"].ToString()) == 1)
            {
                // The default GetIP reads the "ip" and "port" entries of this same dictionary.
                IPAndPort ip = IPAndPortManager.GetIP(jsonData);

				if(jsonData.Contains("ip"))
					JFSocket.GetInstance().ipaddress = ip.IP;
				if(jsonData.Contains("port"))
					JFSocket.GetInstance().port = ip.Port;

                // The address is copied into JFSocket before GoonStart, so the connection that
                // follows uses it.
                GetComponent<ClientServer>().GoonStart();
                Debug.Log(JFSocket.GetInstance().ipaddress + "  :  " + JFSocket.GetInstance().port);
            }
            else if (Int32.Parse(jsonData["code"].ToString()) == 3)
            {
                Main mainShow = Utility.GetRoot().GetComponent<Main>();
                if (mainShow != null)
                    mainShow.StartLogoSceneDestroy(0.0f);

                GameObject go = Instantiate(Resources.Load("OKDialog") as GameObject) as GameObject;
                go.GetComponent<OKDialogScript>().SetDesLabel("服务器维护中，给您带来不便表示谦意!请访问游戏官网获知开服时间.");
            }
            else
            {
                if (jsonData.Contains("msg"))
                {
                    Debug.Log("msg:" + jsonData["msg"].ToString());
                    Main mainShow = Utility.GetRoot().GetComponent<Main>();
                    if (mainShow != null)
                        mainShow.StartLogoSceneDestroy(0.0f);
                    GameObject go = Instantiate(Resources.Load("OKDialog") as GameObject) as GameObject;
                    go.GetComponent<OKDialogScript>().SetDesLabel(jsonData["msg"].ToString());
                }

            }

        }

    }
}
