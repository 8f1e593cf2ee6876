/*
 * Supplies profile textures: default face and flag textures loaded once in Awake, plus in-memory
 * caches of country flags by code and face pictures by hub uid. Each lookup checks the cache
 * first; otherwise it downloads with WWW inside a coroutine, caches the texture on success and
 * falls back to the default on error. Results go either to UserManager for the player's own flag
 * and face, or onto a target UITexture through a new "Unlit/Transparent Colored" material. Lookups
 * run only when SettingManager's hub switch is ON; otherwise the default is applied or, for the
 * player's own images, nothing happens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ImageStreamManager : MonoBehaviour
{
    #region Variable

    private Texture2D m_ImgDefaultFace = null;
    private Texture2D m_ImgDefaultNation = null;
    /// <summary>
    /// Loaded from the same resource as the default face; ChangeTexture uses it in place of a null
    /// texture.
    /// </summary>
    private Texture2D m_ImgDefaultNull = null;
    
    /// <summary>
    /// Flag textures by country code; entries are only ever added here, so they live as long as
    /// this object.
    /// </summary>
    private Dictionary<string, Texture2D> m_listNationImage = new Dictionary<string, Texture2D>();
    /// <summary>
    /// Face textures by hub uid, filled by AddFaceImage and by the download coroutines.
    /// </summary>
    private Dictionary<long, Texture2D> m_listFaceImage = new Dictionary<long, Texture2D>();
    
    #endregion

    #region Component Function

    #region Singleton
    // =================================================
    // SingleTon Func
    // =================================================
    private static ImageStreamManager s_Instance = null;
    /// <summary>
    /// Returns the cached instance, otherwise one found in the scene, otherwise a new one on its
    /// own GameObject.
    /// </summary>
    public static ImageStreamManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(ImageStreamManager)) as ImageStreamManager;

                if (s_Instance == null)
                {
                    GameObject container = new GameObject("ImageStreamManager");
                    s_Instance = container.AddComponent(typeof(ImageStreamManager)) as ImageStreamManager;
                }
            }

            return s_Instance;
        }
    }

    void OnApplicationQuit()
    {
        s_Instance = null;
    }

    // =================================================
    // Component Func
    // =================================================
    
    void Awake()
    {
        // Kept across scene loads so that the caches and default textures survive scene changes.
        DontDestroyOnLoad(this);   
        m_ImgDefaultFace = Resources.Load("Profile/hub_default_s") as Texture2D;
        m_ImgDefaultNation = Resources.Load("Profile/flag_default") as Texture2D;
        m_ImgDefaultNull = Resources.Load("Profile/hub_default_s") as Texture2D;
    }
    #endregion
    
    #endregion
    
    #region Setting Function
    /// <summary>
    /// 이미지 와 프로필
    /// </summary>

    //==========================================================================
    // Sub 이미지 와 프로필 셋팅
    //==========================================================================
    // 디폴트 회원이미지 반환 func
    public Texture2D GetDefaultFaceTexture()
    {
        return m_ImgDefaultFace;
    }


    // 디폴트 회원 국기 반환 func
    public Texture2D GetDefaultNationTexture()
    {
        return m_ImgDefaultNation;
    }


    // Hub Member 얼굴 Texture 저장 func
    public void AddFaceImage(long lHubUid, Texture2D texFaceImage)
    {
        // The first texture stored for a uid wins; later calls for the same uid are ignored.
        if (!m_listFaceImage.ContainsKey(lHubUid))
        {
            m_listFaceImage.Add(lHubUid, texFaceImage);
        }
    }


    // 내 정보창 국기 update
    public IEnumerator SetMyFlagImageSchedule(string strCountryCode)
    {
        // With the switch off, the coroutine ends without touching the flag image.
        if (SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON)
        {
        	if (m_listNationImage.ContainsKey(strCountryCode))
        	{
                UserManager.instance.SetFlagImage(m_listNationImage[strCountryCode]);
        	}
        	else
        	{
                var www = new WWW("http://images.example/resources/flag/" + strCountryCode + ".png");
                // Yielding the WWW suspends the coroutine until the download finishes or fails.
                yield return www;

                if (www.error == null)
                {
                    UserManager.instance.SetFlagImage(www.texture);
                    
		            // Checked again after the yield because another coroutine for the same code
		            // may have added it meanwhile, and Dictionary.Add would throw on the
		            // duplicate.
		            if (!m_listNationImage.ContainsKey(strCountryCode))
		            {
		                m_listNationImage.Add(strCountryCode, www.texture);
		            }
                }
                else
                {
                    UserManager.instance.SetFlagImage(m_ImgDefaultNation);
                }
        	}
        }
    }
    //==========================================================================
    // Sub 마이 회원 정보 얼굴 이미지 디스플레이
    //========================================================================== 
    // 내 정보 창 얼굴 update func
    public IEnumerator SetMyFaceImageSchedule(string strHubUID, string strPictureURL)
    {
    	// Parsed before the switch check, so a non-numeric uid throws even when the switch is off.
    	long lHubUID = System.Convert.ToInt64(strHubUID);
        if (SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON)
        {
        	if(m_listFaceImage.ContainsKey(lHubUID))
        	{
                UserManager.instance.SetAvataImage(m_listFaceImage[lHubUID]);
        	}
        	else
        	{
        		// Removes every backslash, so "a\/b.png" becomes "a/b.png".
        		strPictureURL = strPictureURL.Replace("\\", string.Empty);
                var www = new WWW(strPictureURL);
                yield return www; //중요
                
                if (www.error == null)
                {
                    UserManager.instance.SetAvataImage(www.texture);

		            if (!m_listFaceImage.ContainsKey(lHubUID))
		            {
		                m_listFaceImage.Add(lHubUID, www.texture);
		            }
                }
                else
                {
                    UserManager.instance.SetAvataImage(m_ImgDefaultFace);
                }
        	}
        }
    }

    //==========================================================================
    // Sub Text Flag : 국기
    //==========================================================================
    // Text 옆에 Flag 이미지 Update
    public void SetFlagImage(GameObject objFlagImage, string strCountryCode)
    {
        // Starts the download coroutine on this manager rather than on the caller.
        StartCoroutine(SetFlagImageSchedule(objFlagImage, strCountryCode));
    }

    //Texture2D TexFlagImage로 정의해줌
    private IEnumerator SetFlagImageSchedule(GameObject objFlagImage, string strCountryCode)
    {
        // Starts at the default so that the switch-off path and failed downloads both end with the
        // default flag.
        Texture2D TexFlagImage = m_ImgDefaultNation; 

        if (SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON)
        {
            // Null is handled first because Dictionary.ContainsKey throws ArgumentNullException
            // for a null key.
            if (strCountryCode == null)
            {
                TexFlagImage = m_ImgDefaultNation;
            }
            else if (m_listNationImage.ContainsKey(strCountryCode))
            {
                TexFlagImage = m_listNationImage[strCountryCode];
            }
            else
            {
                var www = new WWW("http://images.example/resources/flag/" + strCountryCode + ".png");
                yield return www;

                if (www.error == null)
                {
                    TexFlagImage = www.texture;

                    if (!m_listNationImage.ContainsKey(strCountryCode))
                    {
                        m_listNationImage.Add(strCountryCode, TexFlagImage);
                    }
                }
                else
                {
                    TexFlagImage = m_ImgDefaultNation;
                }
            }
        }
        // A new material is built on every call, whatever the switch state.
        Material tempMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
        tempMaterial.SetTexture("_MainTex", TexFlagImage);
        objFlagImage.GetComponent<UITexture>().material = tempMaterial;
    }

    //==========================================================================
    // Sub 이벤트 이미지  Manager
    //==========================================================================
    // 이벤트 이미지 Update

    public void ChangeTexture(GameObject objImgFrame, Texture2D TexImage)
    {

        // Unity's bool conversion is false for null or destroyed objects, so a removed target is
        // skipped.
        if (!objImgFrame) //메모리릭 방지
        {
            return;
        }

        if(TexImage == null) // friendList 국기 텍스쳐부분 지워짐 현상 방지
        {
            TexImage = m_ImgDefaultNull;
        }

        Material tempMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
        tempMaterial.SetTexture("_MainTex", TexImage);
        objImgFrame.GetComponent<UITexture>().material = tempMaterial;
    }


    // 친구창 이미지 Update
    public void SetFriendImage(GameObject objFriendImg, long lHubUID, int iInflowType)
    {
        // Uid 0, and any uid at or above 90000000000, gets the default face with no cache lookup.
        if (lHubUID == 0)
        {
            ChangeTexture(objFriendImg, m_ImgDefaultFace);
            return;
        }
        if (lHubUID >= 90000000000)
        {
            ChangeTexture(objFriendImg, m_ImgDefaultFace);
            return;
        }


        if (SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON)
        {
            if (m_listFaceImage.ContainsKey(lHubUID))
            {
                ChangeTexture(objFriendImg, m_listFaceImage[lHubUID]);
            }
            else
            {
                // Inflow type 2 hands the uid and target object to C2SHub2Manager.GetUserPicInfo;
                // every other type shows the default face.
                if(iInflowType == 2) //hub 광고에의한 다운로드
                {
                    C2SHub2Manager.instance.GetUserPicInfo(lHubUID, objFriendImg);
                }
                else                 //마켓 광고에의한 다운로드
                {
                    ChangeTexture(objFriendImg, m_ImgDefaultFace);
                }
            }
        }
        else
        {
            ChangeTexture(objFriendImg, m_ImgDefaultFace);
        }
    }


      //소셜창 이미지 Update
    public IEnumerator SetFriendImageSocialSchedule(GameObject objFriendImg, long lHubUID, string strFaceURL)
    {
        Texture2D TexFaceImage = m_ImgDefaultFace;

        if (SettingManager.instance.m_eDRATADEXHub == SettingManager.SWITCH.ON)
        {
            if (m_listFaceImage.ContainsKey(lHubUID))
            {
                TexFaceImage = m_listFaceImage[lHubUID];
            }
            else
            {
                //정상 이미지 경로인경우 == > NORMAL_GIRL = "UlIqmHJn-SK.gif", NORMAL_MAN = "IB7NOFmPw2a.gif"
                if( strFaceURL.Contains("UlIqmHJn-SK.gif")  || strFaceURL.Contains("IB7NOFmPw2a.gif") 
                   )
                {
                    TexFaceImage = m_ImgDefaultFace;
                }
                else
                {
                    strFaceURL = strFaceURL.Replace("\\", string.Empty);
                    var www = new WWW(strFaceURL);
                    yield return www;

                    if (www.error == null)
                    {
                        TexFaceImage = www.texture;

                        // The same re-check after the yield as in the flag coroutine, so a
                        // concurrent download cannot make Add throw.
                        if (!m_listFaceImage.ContainsKey(lHubUID))
                        {
                            m_listFaceImage.Add(lHubUID, TexFaceImage);
                        }

                    }
                    else
                    {
                        TexFaceImage = m_ImgDefaultFace;
                    }
                }                
            }
        }
        
        // Applied after all branches, so the default face is set when the switch is off or the
        // download fails.
        Material tempMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
        tempMaterial.SetTexture("_MainTex", TexFaceImage);
        objFriendImg.GetComponent<UITexture>().material = tempMaterial;
    }
    #endregion
}
