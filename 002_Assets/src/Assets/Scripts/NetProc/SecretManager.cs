using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using System.Security.Cryptography;

public class SecretManager : MonoBehaviour
{
    private static SecretManager s_Instance = null;
    public static SecretManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(SecretManager)) as SecretManager;

                if (s_Instance == null)
                {
                    GameObject container = new GameObject("SecretManager");
                    s_Instance = container.AddComponent(typeof(SecretManager)) as SecretManager;
                }
            }

            return s_Instance;
        }
    }

    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    //함수명 : string GetPostHeader_VKEY
    //인  수 : string strPacket, string strTicks
    //기  능 : POST 헤더 VKEY 값
    //설  명 : (패킷 JSON + WZTIME 값) 의 UTF-8 바이트를 SHA-256 한 값의 16진수 소문자 문자열
    public string GetPostHeader_VKEY(string strPacket, string strTicks)
    {
        byte[] hash = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(strPacket + strTicks));

        StringBuilder strKey = new StringBuilder();
        for (int i = 0; i < hash.Length; i++)
        {
            strKey.Append(hash[i].ToString("x2"));
        }

        return strKey.ToString();
    }

    //함수명 : byte[] GetPostBody
    //인  수 : string strPacket, long lTicks
    //기  능 : POST 본문
    //설  명 : 패킷 JSON 의 UTF-8 바이트 (NetProcManager 가 Base64 로 바꿔서 보낸다)
    public byte[] GetPostBody(string strPacket, long lTicks)
    {
        return Encoding.UTF8.GetBytes(strPacket);
    }

    //함수명 : string GetResponseJsonBody
    //인  수 : Dictionary<string, string> responseHeader, string strBody
    //기  능 : POST 응답 본문
    //설  명 : 서버는 JSON 을 그대로 보낸다. 본문이 없으면 null
    public string GetResponseJsonBody(Dictionary<string, string> responseHeader, string strBody)
    {
        return strBody;
    }

    // PlayerPrefs 에 Base64 로 저장, 없는 키는 빈 문자열
    public void SetSecretPlayerPref(string strKey, string strValue)
    {
        PlayerPrefs.SetString(strKey, Convert.ToBase64String(Encoding.UTF8.GetBytes(strValue)));
    }

    public string GetSecretPlayerPref(string strKey)
    {
        string strValue = PlayerPrefs.GetString(strKey, string.Empty);

        return Encoding.UTF8.GetString(Convert.FromBase64String(strValue));
    }
}
