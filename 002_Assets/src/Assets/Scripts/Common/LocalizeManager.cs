/*
 * Loads the localized string tables and the per-language UIFont pair, then fits each label's font,
 * StoryMode flag and scale to the current language. One component, reached through instance,
 * survives scene loads. Its Awake builds six size-mapping tables, adds a Localization_ex component
 * and loads up to seven string tables into it. LoadFontResource has to run before labels are
 * processed, because SetLaocalizeFont, ForcedLocalizeFont and GetLocalizeFont read the two fonts
 * it stores by style index, and those slots are null until then. The SetLocalTextKey overloads
 * attach or update a UILocalize_ex holding a numeric key and optional arguments, prefix or suffix,
 * while GetLocalTextLanguage returns the text directly.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LocalizeManager : MonoBehaviour
{
    /// <summary>
    /// Cached component returned by instance; OnApplicationQuit sets it back to null.
    /// </summary>
    private static LocalizeManager s_Instance = null;

    public LocalizeManager() { }

    /// <summary>
    /// Text component added to this GameObject in Awake; LoadLocalizationTextAsset fills its
    /// languages array and loads the current language's table into it.
    /// </summary>
    private Localization_ex m_Localization;

    // 한국어,영어 폰트 기본 사이즈
    private const int m_FontSizeMax = 50;
    /// <summary>
    /// Each table maps a label scale laid out for one language group to the matching scale for
    /// another. SetFontSizeScale builds them for whole sizes 1 to m_FontSizeMax. With i = 10 the
    /// Etc form is 10 × 0.91 = 9.1 and the Jpn form is 10 × 1.09 = 10.9, so EtcToKor maps 9.1 to 10
    /// and JpnToKor maps 10.9 to 10. Keys are floats compared exactly, so only a scale equal to the
    /// product computed there is found.
    /// </summary>
    private Dictionary<float, float> m_FontSizeArrayEtcToKor = new Dictionary<float, float>();
    private Dictionary<float, float> m_FontSizeArrayJpnToKor = new Dictionary<float, float>();

    // 일본어 폰트 기본 사이즈
    private Dictionary<float, float> m_FontSizeArrayKorToJpn = new Dictionary<float, float>();
    /// <summary>
    /// KorToJpn maps 10 to 10.9 and EtcToJpn maps 9.1 to 10.9; both give the Jpn form.
    /// </summary>
    private Dictionary<float, float> m_FontSizeArrayEtcToJpn = new Dictionary<float, float>();

    // 중국어 폰트 기본 사이즈
    private Dictionary<float, float> m_FontSizeArrayKorToEtc = new Dictionary<float, float>();
    /// <summary>
    /// KorToEtc maps 10 to 9.1 and JpnToEtc maps 10.9 to 9.1; both give the Etc form.
    /// </summary>
    private Dictionary<float, float> m_FontSizeArrayJpnToEtc = new Dictionary<float, float>();    


    // 언어별 폰트 크기를 비교 하여 보정하기 위한 적용치
    public float FontScaleToEtc_Y = 0.91f; // 일본어 / 중국어 Y축 폰트 보정 수치(한글 기준)
    public float FontScaleToJpn = 1.09f;    // 일본어 폰트 보정 수치
    

    /// <summary>
    /// Two fonts for the current language, indexed by FONTSTYLEIDX (normal, then Y-5);
    /// LoadFontResource fills both, and until then each slot is null.
    /// </summary>
    UIFont[] m_UIFontResource = new UIFont[2];
    UIFont[] m_UIFontTemp = new UIFont[2];


    /// <summary>
    /// Slots of m_CDNTempFontArray: one font for the general case, one for Japanese and one shared
    /// by both Chinese language codes; MAX is the slot count.
    /// </summary>
    public enum CDNFONT
    {
        ETC = 0,
        JPN,
        CN,
        MAX,
    }
    /// <summary>
    /// Public array read by SetLaocalizeFont while the loading scene is active; TempCDNFontClear,
    /// run at the end of LoadFontResource, nulls its slots and then the array itself.
    /// </summary>
    public UIFont[] m_CDNTempFontArray = new UIFont[(int)CDNFONT.MAX];

    /// <summary>
    /// Base indices into m_UIFontFilePath, two apart because each language group has a normal and a
    /// Y-5 file. Adding a FONTSTYLEIDX value picks the file, e.g. JPN (2) + Y_5 (1) = 3 gives
    /// "f_japan_(Y-5)_".
    /// </summary>
    public enum FONTCONTURY
    {
        KOR_ETC = 0,
        JPN = 2,
        CHINA_A = 4,
        CHINA_B = 6,
    }

    /// <summary>
    /// Style offset added to a FONTCONTURY base and used as the index into m_UIFontResource and
    /// m_StyleFontArray; MAX (2) is the number of styles loaded per language.
    /// </summary>
    public enum FONTSTYLEIDX
    {
        NORMAL =0,
        Y_5,
        MAX,
    }

    /// <summary>
    /// Labels whose current font has one of these names keep that font in SetLaocalizeFont; outside
    /// the loading scene their StoryMode and scale are still adjusted.
    /// </summary>
    string[] m_ConstUIFontArray = 
    {
        "f_Special",
        "f_system_all"
    };

    /// <summary>
    /// Suffixes matched against the last six characters of a label's font name, indexed like
    /// FONTSTYLEIDX. The empty entry can never equal a six-character substring, so only the
    /// "(Y-5)_" entry ever matches; every other name takes the NORMAL fallback.
    /// </summary>
    string[] m_StyleFontArray =
    {
        string.Empty,
        "(Y-5)_",
    };

    /// <summary>
    /// Asset names under the font folder or bundle, as normal/Y-5 pairs per language group; the
    /// order has to follow the FONTCONTURY bases and FONTSTYLEIDX offsets.
    /// </summary>
    string[] m_UIFontFilePath =
    {
        "f_korea_",
        "f_korea_(Y-5)_",
        "f_japan_",
        "f_japan_(Y-5)_",
        "f_china_A_",
        "f_china_A_(Y-5)_",
        "f_china_B_",
        "f_china_B_(Y-5)_",
    };


    /// <summary>
    /// Returns the cached component, otherwise any LocalizeManager already in the scene, otherwise
    /// one added to a new GameObject. Adding it runs Awake, which builds the size tables and loads
    /// the text tables, so the first access carries that cost.
    /// </summary>
    public static LocalizeManager instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(LocalizeManager)) as LocalizeManager;
                if (s_Instance == null)
                {
                    GameObject instance = new GameObject("LocalizeManager");
                    s_Instance = instance.AddComponent(typeof(LocalizeManager)) as LocalizeManager;
                }
            }

            return s_Instance;
        }
    }


    // 폰트 크기 보정 설정
    void SetFontSizeScale()
    {
        // 폰트 사이즈 별 리스트 생성.
        for (int i = 1; i <= m_FontSizeMax; i++)
        {
            // 한국어
            m_FontSizeArrayEtcToKor.Add(i * FontScaleToEtc_Y, (float)i);
            // Dictionary.Add throws on a repeated key. Within one pass each key is i times a fixed
            // factor, so keys are distinct, and the method runs only from Awake.
            m_FontSizeArrayJpnToKor.Add(i * FontScaleToJpn, (float)i);
            
            // 일본어
            m_FontSizeArrayKorToJpn.Add((float)i, i * FontScaleToJpn);            
            m_FontSizeArrayEtcToJpn.Add(i * FontScaleToEtc_Y, i * FontScaleToJpn);            

            // 중국어,영어
            m_FontSizeArrayKorToEtc.Add((float)i, i * FontScaleToEtc_Y);
            m_FontSizeArrayJpnToEtc.Add(i * FontScaleToJpn, i * FontScaleToEtc_Y);

        }
    }


    // 한국어 기준  중국어,영어만 보정하기 
    float GetEtcToKor(float Idx)
    {
        // Returns the Korean-form size for an Etc-form size, e.g. 9.1 → 10. A size not in the
        // table comes back unchanged, and callers treat that as the signal to try the next table.
        if (m_FontSizeArrayEtcToKor.ContainsKey(Idx))
        {
            return m_FontSizeArrayEtcToKor[Idx];
        }

        return Idx;
    }

    // 한국어 기준  일본어만 보정하기
    float GetJpnToKor(float Idx)
    {
        // Jpn form to Korean form, e.g. 10.9 → 10; unknown sizes are returned unchanged.
        if (m_FontSizeArrayJpnToKor.ContainsKey(Idx))
        {
            return m_FontSizeArrayJpnToKor[Idx];
        }

        return Idx;
    }

    // 일본어 기준 한국어만 보정하기
    float GetKorToJpn(float Idx)
    {
        // Korean form to Jpn form, e.g. 10 → 10.9; only whole sizes 1 to 50 are keys, so anything
        // else is returned unchanged.
        if (m_FontSizeArrayKorToJpn.ContainsKey(Idx))
        {
            return m_FontSizeArrayKorToJpn[Idx];
        }

        return Idx;
    }

    // 일본어 기준 중국어만 보정하기
    float GetEtcToJpn(float Idx)
    {
        // Etc form to Jpn form, e.g. 9.1 → 10.9; unknown sizes are returned unchanged.
        if (m_FontSizeArrayEtcToJpn.ContainsKey(Idx))
        {
            return m_FontSizeArrayEtcToJpn[Idx];
        }

        return Idx;
    }



    // 중국어 기준 일본어 보정하기
    float GetJpnToEtc(float Idx)
    {
        // Reads m_FontSizeArrayKorToEtc, so a whole size such as 10 becomes 9.1; unknown sizes are
        // returned unchanged.
        if (m_FontSizeArrayKorToEtc.ContainsKey(Idx))
        {
            return m_FontSizeArrayKorToEtc[Idx];
        }

        return Idx;
    }


    // 중국어 기준 한국어 보정하기
    float GetKorToEtc(float Idx)
    {
        // Reads m_FontSizeArrayJpnToEtc, so a Jpn-form size such as 10.9 becomes 9.1; unknown
        // sizes are returned unchanged.
        if (m_FontSizeArrayJpnToEtc.ContainsKey(Idx))
        {
            return m_FontSizeArrayJpnToEtc[Idx];
        }

        return Idx;
    }


    // 앱 종료시
    private void OnApplicationQuit()
    {
        // Clearing the cache makes a later instance access search the scene again, or create a new
        // object.
        s_Instance = null;
    }


    // 폰트 에셋 로드
    GameObject LoadFontAsset(int iConntryIndex)
    {
        GameObject ObjFont;

        // The index is a FONTCONTURY base plus a FONTSTYLEIDX offset, so it has to lie in 0 to 7.
        string filePath = m_UIFontFilePath[iConntryIndex];

        // With the CDN switch off, the prefab comes from Resources; otherwise it is taken from the
        // "font" asset bundle held by AssetManager.
        if(SettingManager.instance.m_eAllowCDN == SettingManager.SWITCH.OFF)
        {
            ObjFont = Resources.Load("AssetBundle/font/"+filePath, typeof(GameObject)) as GameObject;
        }
        else
        {
            // Only the bundle path reassigns the material's shader, looked up by name; the
            // Resources path keeps the material as loaded.
            ObjFont = AssetManager.instance.GetAssetBundle("font").Load(filePath, typeof(GameObject)) as GameObject;
            // 쉐이더 재매칭 1:프리팹 2:에셋번들 3:폰트에셋
            ObjFont.GetComponent<UIFont>().material.shader = Shader.Find("Unlit/Transparent Colored (Packed)");
        }

        // Callers take the UIFont component straight from the result, so the named asset has to
        // exist and carry a UIFont.
        return ObjFont;
    }

    // 폰트 리소스 로드
    public void LoadFontResource()
    {        
        // 현재 언어 얻기
        string strLanguage = ValrefenModuleManager.instance.CallC2SGetLanguage();

        // 폰트 리소스 초기화
        for (int i = 0; i < (int)FONTSTYLEIDX.MAX; i++)
        {
            // Both slots are emptied before loading, so nothing from the previous language stays
            // in a slot the load below does not reach.
            if (m_UIFontResource[i] != null)
            {
                m_UIFontResource[i] = null;
            }
        }


        // 언어별 폰트 리소스 로드 하기
        if (strLanguage.Equals(ConstString.Language.JPN))
        {
            // Japanese loads files 2 and 3, the ZHO code (CHINA_A) 4 and 5, the CHI code (CHINA_B)
            // 6 and 7, and every other language 0 and 1; slot i receives the file at base + i.
            for (int i = 0; i < (int)FONTSTYLEIDX.MAX;i++ )
            {
                m_UIFontResource[i] = LoadFontAsset((int)FONTCONTURY.JPN + i).GetComponent<UIFont>();
            }
        }
        else if (strLanguage.Equals(ConstString.Language.ZHO)) // A
        {
            for (int i = 0; i < (int)FONTSTYLEIDX.MAX; i++)
            {
                m_UIFontResource[i] = LoadFontAsset((int)FONTCONTURY.CHINA_A + i).GetComponent<UIFont>();
            }
        }
        else if (strLanguage.Equals(ConstString.Language.CHI)) // B
        {
            for (int i = 0; i < (int)FONTSTYLEIDX.MAX; i++)
            {
                m_UIFontResource[i] = LoadFontAsset((int)FONTCONTURY.CHINA_B + i).GetComponent<UIFont>();
            }
        }
        else
        {
            for (int i = 0; i < (int)FONTSTYLEIDX.MAX; i++)
            {
                m_UIFontResource[i] = LoadFontAsset((int)FONTCONTURY.KOR_ETC + i).GetComponent<UIFont>();
            }
        }

        // Runs after every load, so from here on m_CDNTempFontArray is null; the loading-scene
        // branch of SetLaocalizeFont reads that array.
        TempCDNFontClear();
    }

    // 임시 캐싱 공간 삭제
    void TempCDNFontClear()
    {
        // Nulls each slot and then the field itself; because of the null check, further calls do
        // nothing.
        if (m_CDNTempFontArray != null)
        {
            for (int i = 0; i < (int)CDNFONT.MAX; i++)
            {
                m_CDNTempFontArray[i] = null;
            }

            m_CDNTempFontArray = null;
        }        
    }



    // 초기화
    void Awake()
    {
        // The GameObject is kept across scene loads. m_Localization has to be added before
        // LoadLocalizationTextAsset writes to its languages array.
        DontDestroyOnLoad(this);

        // 폰트 보정
        SetFontSizeScale();

        // 컴포넌트 추가
        m_Localization = gameObject.AddComponent<Localization_ex>();

        // 텍스트 파일 로드하기
        LoadLocalizationTextAsset();        
    }

    // 텍스트 파일 로드하기
    public void LoadLocalizationTextAsset()
    {
        // Seven slots, one per language index 0 to 6 as passed to GetLanguageStr; a table that
        // Resources.Load cannot find leaves its slot null.
        m_Localization.languages = new TextAsset[7];

        for (int i = 0; i < 7; ++i)
        {
            TextAsset txtAsset = Resources.Load("SysTable/tb_string_csv_" + ValrefenModuleManager.instance.GetLanguageStr(i)) as TextAsset;
            if (txtAsset != null)
            {
                m_Localization.languages[i] = txtAsset;
            }
        }

        // The current language code is used directly as the array index, so it has to be in 0 to
        // 6; if that table was not found, Load receives null.
        m_Localization.Load(m_Localization.languages[ValrefenModuleManager.instance.CallC2SGetLanguageCode(string.Empty)]);
    }

    public void LoadLoacalAssetChange()
    {
        // Reloads from the tables already held in languages rather than reading Resources again;
        // call it after the language code changes.
        m_Localization.Load(m_Localization.languages[ValrefenModuleManager.instance.CallC2SGetLanguageCode(string.Empty)]);
    }



    // 폰트 언어별로 설정하기
    public void SetLaocalizeFont(GameObject obj)
    {
        // 초기화 시 체크 사항
        if (Application.loadedLevel == (int)GameLoopManager.GAME_SCENE.GAME_LOADING)
        {
            // In the loading scene GetComponent<UILabel>() is used without a null check, so the
            // object needs a UILabel. Only the font is changed here, with no StoryMode or scale
            // work.
            bool Result =false;

            // 어셋폰트 체크
            for(int i = 0; i < m_ConstUIFontArray.Length;i++)
            {
                // Result becomes true when the label's font name matches any entry of
                // m_ConstUIFontArray; the loop does not stop at the first match.
                if(obj.GetComponent<UILabel>().font)
                {
                    if(obj.GetComponent<UILabel>().font.name == m_ConstUIFontArray[i])
                    {
                        Result = true;
                    }
                }
            }

            if (!Result)
            {
                // Japanese takes the JPN slot, either Chinese code the CN slot, and every other
                // language the ETC slot, all from m_CDNTempFontArray rather than m_UIFontResource.
                if (ValrefenModuleManager.instance.CallC2SGetLanguage().Equals(ConstString.Language.JPN)) // 일어일때
                {
                    obj.GetComponent<UILabel>().font = m_CDNTempFontArray[(int)CDNFONT.JPN];
                }
                else if (ValrefenModuleManager.instance.CallC2SGetLanguage().Equals(ConstString.Language.ZHO) || ValrefenModuleManager.instance.CallC2SGetLanguage().Equals(ConstString.Language.CHI)) // 중국어 일때
                {
                    obj.GetComponent<UILabel>().font = m_CDNTempFontArray[(int)CDNFONT.CN];
                }
                else
                // 한국어, 영어, 러시아와 같은 일반 경우
                {
                    obj.GetComponent<UILabel>().font = m_CDNTempFontArray[(int)CDNFONT.ETC];
                }
            }
        }
        else
        {
            // Outside the loading scene, a GameObject without a UILabel is left untouched.
            if (obj.GetComponent<UILabel>() != null)
            {
                bool Result =false;

                // 어셋폰트 체크
                for(int i = 0; i < m_ConstUIFontArray.Length;i++)
                {
                    if(obj.GetComponent<UILabel>().font)
                    {
                        if(obj.GetComponent<UILabel>().font.name == m_ConstUIFontArray[i])
                        {
                            Result = true;
                        }
                    }
                }

                // A label that is not excluded gets one of the two fonts loaded for the current
                // language, with the style implied by its current font's name.
                if (!Result)
                {
                    // 폰트를 동적으로 설정되었을 경우
                    if (obj.GetComponent<UILabel>().font != null)
                    {
                        // 폰트 이름 얻기 ( 언어별로 를 체크하기 위해))
                        string FontName = ((UnityEngine.Object)obj.GetComponent<UILabel>().font).name;

                        // 파일 이름 가공
                        int iEndIdx = FontName.Length;

                        // 마지막 문자 예외 처리 방지
                        if ((iEndIdx - 6) > 0)
                        {
                            // 시작 시점 잡기
                            iEndIdx -= 6;

                            // 얻은 스타일 얻기
                            string strFontStyle = FontName.Substring(iEndIdx, 6);

                            // "f_korea_(Y-5)_" (14 characters) yields "(Y-5)_", matches entry 1
                            // and gets m_UIFontResource[1]. "f_korea_" yields "korea_", matches
                            // nothing and falls to NORMAL. A name of six characters or fewer fails
                            // the length test above and keeps its font.
                            bool Check = false;

                            for(int i = 0; i < m_StyleFontArray.Length;i++)
                            {
                                if(strFontStyle.Equals(m_StyleFontArray[i]))
                                {
                                    obj.GetComponent<UILabel>().font = m_UIFontResource[i];

                                    Check = true;
                                }
                            }

                            if (!Check)
                            {
                                // 기본 폰트 리소스(일반)
                                obj.GetComponent<UILabel>().font = m_UIFontResource[(int)FONTSTYLEIDX.NORMAL];
                            }

                        }
                    }
                    else
                    {
                        // 미 설정시 기본 폰트 사용하기
                        if (obj.GetComponent<UILabel>() != null)
                        {
                            // A label with no font at all also receives the NORMAL font.
                            obj.GetComponent<UILabel>().font = m_UIFontResource[(int)FONTSTYLEIDX.NORMAL];
                        }
                    }
                }


                // 스토리시 (KOR)일때 True
                if (ValrefenModuleManager.instance.CallC2SGetLanguage().Equals(ConstString.Language.KOR) == true)
                {
                    // StoryMode is true only for the Korean language code, whether or not the font
                    // was replaced.
                    obj.GetComponent<UILabel>().StoryMode = true;
                }
                else
                {
                    obj.GetComponent<UILabel>().StoryMode = false;
                }

                // 스케일 값 조정
                if (ValrefenModuleManager.instance.CallC2SGetLanguage().Equals(ConstString.Language.KOR) ||
                    ValrefenModuleManager.instance.CallC2SGetLanguage().Equals(ConstString.Language.ENG))
                {
                    // This branch and the two below work on the magnitude of x and keep the signs
                    // of x and y, so mirrored labels stay mirrored. Each writes back a uniform
                    // scale: y takes the magnitude of x, and z becomes 1.
                    float ScalIndex_X = 1.0f;
                    float ScalIndex_Y = 1.0f;

                    // 스케일 지원여부 판단
                    if (obj.transform.localScale.x < 0.0f) ScalIndex_X = -1.0f;
                    else ScalIndex_X = 1.0f;

                    if (obj.transform.localScale.y < 0.0f) ScalIndex_Y = -1.0f;
                    else ScalIndex_Y = 1.0f;



                    // 크기 여부 판단
                    float Result_Sub = GetEtcToKor(obj.transform.localScale.x * ScalIndex_X);

                    // 기존 값과 동일 할 경우 언어별 보정(기존 세팅을 한국어 기준으로 한거기 때문
                    // 기존에도 중국어 기준으로 보정 어떻게 한거라 일본어 체크시 기존 값과 같을경우 체크)
                    if (Result_Sub == obj.transform.localScale.x)
                    {
                        // The test compares against the signed x, so this second lookup runs only
                        // when x is positive and the first table had no entry. For example, 10.9
                        // misses EtcToKor, then JpnToKor gives 10.
                        Result_Sub = GetJpnToKor(obj.transform.localScale.x * ScalIndex_X);
                    }
                    

                    // Only the Korean/English branch truncates to int: 9.1 becomes 10, and a scale
                    // of 12.5 that neither table knows becomes 12.
                    obj.transform.localScale = new Vector3((int)Result_Sub * ScalIndex_X, (int)Result_Sub * ScalIndex_Y, 1.0f);
                }
                else if (ValrefenModuleManager.instance.CallC2SGetLanguage().Equals(ConstString.Language.JPN))
                {
                    // For Japanese, an Etc-form scale such as 9.1 and a Korean-form whole scale
                    // such as 10 both become 10.9. A scale already in Jpn form, e.g. 10.9, is in
                    // neither table and stays as it is.
                    float ScalIndex_X = 1.0f;
                    float ScalIndex_Y = 1.0f;

                    // 스케일 지원여부 판단
                    if (obj.transform.localScale.x < 0.0f) ScalIndex_X = -1.0f;
                    else ScalIndex_X = 1.0f;

                    if (obj.transform.localScale.y < 0.0f) ScalIndex_Y = -1.0f;
                    else ScalIndex_Y = 1.0f;

                    // 크기 여부 판단
                    float Result_Sub = GetEtcToJpn(obj.transform.localScale.x * ScalIndex_X);

                    // 기존 값과 동일 할 경우 언어별 보정
                    // 기존 데이터가 한국어 기준이라 한거임( 일본어 -> 한국어로 설정된 데이터를 주기때문)
                    if (Result_Sub == obj.transform.localScale.x)
                    {
                        Result_Sub = GetKorToJpn(obj.transform.localScale.x * ScalIndex_X);
                    }

                    // No truncation here, so the Jpn-form result keeps its fraction.
                    obj.transform.localScale = new Vector3(Result_Sub * ScalIndex_X, Result_Sub * ScalIndex_Y, 1.0f);
                }
                else // ETC 
                {
                    // For other languages, GetJpnToEtc reads the KorToEtc table and GetKorToEtc
                    // the JpnToEtc table, so 10 and 10.9 both become 9.1, and a scale already at
                    // 9.1 stays unchanged.
                    float ScalIndex_X = 1.0f;
                    float ScalIndex_Y = 1.0f;

                    // 스케일 지원여부 판단
                    if (obj.transform.localScale.x < 0.0f) ScalIndex_X = -1.0f;
                    else ScalIndex_X = 1.0f;

                    if (obj.transform.localScale.y < 0.0f) ScalIndex_Y = -1.0f;
                    else ScalIndex_Y = 1.0f;

                    // 크기 여부 판단
                    float Result_Sub = GetJpnToEtc(obj.transform.localScale.x * ScalIndex_X);

                    // 기존 값과 동일 할 경우 언어별 보정(기존 세팅을 한국어 기준으로 한거기 때문
                    // 기존에도 중국어 기준으로 보정 어떻게 한거라 일본어 체크시 기존 값과 같을경우 체크)
                    if (Result_Sub == obj.transform.localScale.x)
                    {
                        Result_Sub = GetKorToEtc(obj.transform.localScale.x * ScalIndex_X);
                    }


                    // As in the Japanese branch, the result is written back without truncation.
                    obj.transform.localScale = new Vector3(Result_Sub * ScalIndex_X, Result_Sub * ScalIndex_Y, 1.0f);
                }
            }
        }
    }


    // 폰트 강제 언어 설정 하기 
    public void ForcedLocalizeFont(GameObject obj, FONTSTYLEIDX style = FONTSTYLEIDX.NORMAL)
    {
        // Unlike SetLaocalizeFont, this ignores the scene, the excluded font names and the label's
        // current font, and always sets the font for the requested style; StoryMode and scale then
        // follow the same per-language rules.
        if (obj.GetComponent<UILabel>() != null)
        {
            // Before LoadFontResource has run, this assigns null.
            obj.GetComponent<UILabel>().font = GetLocalizeFont(style);

            // 스토리시 (KOR)일때 True
            if (ValrefenModuleManager.instance.CallC2SGetLanguage().Equals(ConstString.Language.KOR) == true)
            {
                obj.GetComponent<UILabel>().StoryMode = true;
            }
            else
            {
                obj.GetComponent<UILabel>().StoryMode = false;
            }

            // 스케일 값 조정
            if (ValrefenModuleManager.instance.CallC2SGetLanguage().Equals(ConstString.Language.KOR) ||
                ValrefenModuleManager.instance.CallC2SGetLanguage().Equals(ConstString.Language.ENG))
            {
                float ScalIndex_X = 1.0f;
                float ScalIndex_Y = 1.0f;

                // 스케일 지원여부 판단
                if (obj.transform.localScale.x < 0.0f) ScalIndex_X = -1.0f;
                else ScalIndex_X = 1.0f;

                if (obj.transform.localScale.y < 0.0f) ScalIndex_Y = -1.0f;
                else ScalIndex_Y = 1.0f;

                // 크기 여부 판단
                float Result = GetEtcToKor(obj.transform.localScale.x * ScalIndex_X);

                // 기존 값과 동일 할 경우 언어별 보정(기존 세팅을 한국어 기준으로 한거기 때문
                // 기존에도 중국어 기준으로 보정 어떻게 한거라 일본어 체크시 기존 값과 같을경우 체크)
                if (Result == obj.transform.localScale.x)
                {
                    Result = GetJpnToKor(obj.transform.localScale.x * ScalIndex_X);
                }


                // Truncation to a whole number again applies only for Korean and English.
                obj.transform.localScale = new Vector3((int)Result * ScalIndex_X, (int)Result * ScalIndex_Y, 1.0f);
            }
            else if (ValrefenModuleManager.instance.CallC2SGetLanguage().Equals(ConstString.Language.JPN))
            {
                float ScalIndex_X = 1.0f;
                float ScalIndex_Y = 1.0f;

                // 스케일 지원여부 판단
                if (obj.transform.localScale.x < 0.0f) ScalIndex_X = -1.0f;
                else ScalIndex_X = 1.0f;

                if (obj.transform.localScale.y < 0.0f) ScalIndex_Y = -1.0f;
                else ScalIndex_Y = 1.0f;

                // 크기 여부 판단
                float Result = GetEtcToJpn(obj.transform.localScale.x * ScalIndex_X);

                // 기존 값과 동일 할 경우 언어별 보정
                // 기존 데이터가 한국어 기준이라 한거임( 일본어 -> 한국어로 설정된 데이터를 주기때문)
                if (Result == obj.transform.localScale.x)
                {
                    Result = GetKorToJpn(obj.transform.localScale.x * ScalIndex_X);
                }

                obj.transform.localScale = new Vector3(Result * ScalIndex_X, Result * ScalIndex_Y, 1.0f);
            }
            else // ETC 
            {
                float ScalIndex_X = 1.0f;
                float ScalIndex_Y = 1.0f;

                // 스케일 지원여부 판단
                if (obj.transform.localScale.x < 0.0f) ScalIndex_X = -1.0f;
                else ScalIndex_X = 1.0f;

                if (obj.transform.localScale.y < 0.0f) ScalIndex_Y = -1.0f;
                else ScalIndex_Y = 1.0f;

                // 크기 여부 판단
                float Result = GetJpnToEtc(obj.transform.localScale.x * ScalIndex_X);

                // 기존 값과 동일 할 경우 언어별 보정(기존 세팅을 한국어 기준으로 한거기 때문
                // 기존에도 중국어 기준으로 보정 어떻게 한거라 일본어 체크시 기존 값과 같을경우 체크)
                if (Result == obj.transform.localScale.x)
                {
                    Result = GetKorToEtc(obj.transform.localScale.x * ScalIndex_X);
                }


                obj.transform.localScale = new Vector3(Result * ScalIndex_X, Result * ScalIndex_Y, 1.0f);
            }
        }
        else
        {
            return;
        }
    }

    // 폰트 강제 언어 설정 하기 
    public UIFont GetLocalizeFont(FONTSTYLEIDX style = FONTSTYLEIDX.NORMAL)
    {
        // Returns the loaded font for a style. The slot is null before LoadFontResource, and
        // FONTSTYLEIDX.MAX lies outside the two-slot array.
        return m_UIFontResource[(int)style];
    }



    // 로컬라이즈 라벨 설정하기에 사용될 문자열 매핑
    public void SetLocalTextKey(GameObject obj, String_Define.T_String key, params object[] msg)
    {
        // The key is stored on UILocalize_ex as the decimal string of the enum's int value. An
        // existing component is redrawn at once, since both inner branches end in Localize. The
        // first branch also replaces the key and arguments, passing an empty argument list when
        // only the key changed.
        if (obj.GetComponent<UILocalize_ex>() != null)
        {
            if (obj.GetComponent<UILocalize_ex>().key != ((int)key).ToString() || msg.Length != 0)
            {
                obj.GetComponent<UILocalize_ex>().key = ((int)key).ToString();
                obj.GetComponent<UILocalize_ex>().SetAddMsg(msg);
                obj.GetComponent<UILocalize_ex>().Localize();
            }
            else
            {
                obj.GetComponent<UILocalize_ex>().Localize();
            }
        }
        else if (obj.GetComponent<UILabel>() != null)
        {
            // A new component is attached only to a GameObject that has a UILabel. Arguments are
            // set only when some were given, and no Localize call follows the key assignment here.
            obj.AddComponent<UILocalize_ex>();
            if (msg.Length != 0)
            {
                obj.GetComponent<UILocalize_ex>().SetAddMsg(msg);
            }
            obj.GetComponent<UILocalize_ex>().key = ((int)key).ToString();
        }
        else
        {
            return;
        }
    }


    // 로컬라이즈 라벨 설정하기에 사용될 문자열 매핑
    public void SetLocalTextKey(UILabel obj, String_Define.T_String key, params object[] msg)
    {
        // Same flow as the GameObject overload, except the label is given, so no UILabel check is
        // made and the component is always added when absent.
        if (obj.GetComponent<UILocalize_ex>() != null)
        {
            if (obj.GetComponent<UILocalize_ex>().key != ((int)key).ToString() || msg.Length != 0)
            {
                obj.GetComponent<UILocalize_ex>().key = ((int)key).ToString();
                obj.GetComponent<UILocalize_ex>().SetAddMsg(msg);
                obj.GetComponent<UILocalize_ex>().Localize();
            }
            else
            {
                obj.GetComponent<UILocalize_ex>().Localize();
            }
        }
        else
        {
            obj.gameObject.AddComponent<UILocalize_ex>();
            if (msg.Length != 0)
            {
                obj.GetComponent<UILocalize_ex>().SetAddMsg(msg);
            }
            obj.GetComponent<UILocalize_ex>().key = ((int)key).ToString();
        }
    }

    // 로컬라이즈 라벨 설정하기에 사용될 문자열 매핑
    public void SetLocalTextKey(GameObject obj, string PreMsg, String_Define.T_String key, string LastMsg)
    {
        if (obj.GetComponent<UILocalize_ex>() != null)
        {
            // A null or empty prefix or suffix leaves the value the component already holds, so an
            // earlier prefix or suffix stays in place.
            if (PreMsg != null && !PreMsg.Equals(string.Empty))
            {
                obj.GetComponent<UILocalize_ex>().SetPreMsg(PreMsg);
            }

            if (LastMsg != null && !LastMsg.Equals(string.Empty))
            {
                obj.GetComponent<UILocalize_ex>().SetLastMsg(LastMsg);
            }
            // Both branches call Localize; only the first rewrites the key.
            if (obj.GetComponent<UILocalize_ex>().key != ((int)key).ToString())
            {
                obj.GetComponent<UILocalize_ex>().key = ((int)key).ToString();
                obj.GetComponent<UILocalize_ex>().Localize();
            }
            else
            {
                obj.GetComponent<UILocalize_ex>().Localize();
            }
        }
        else if (obj.GetComponent<UILabel>() != null)
        {
            obj.AddComponent<UILocalize_ex>();
            if (PreMsg != null && !PreMsg.Equals(string.Empty))
            {
                obj.GetComponent<UILocalize_ex>().SetPreMsg(PreMsg);
            }
            
            if (LastMsg != null && !LastMsg.Equals(string.Empty))
            {
                obj.GetComponent<UILocalize_ex>().SetLastMsg(LastMsg);
            }
            obj.GetComponent<UILocalize_ex>().key = ((int)key).ToString();
        }
        else
        {
            return;
        }
    }

    // 로컬라이즈 라벨 설정하기에 사용될 문자열 매핑
    public void SetLocalTextKey(UILabel obj, string PreMsg, String_Define.T_String key, string LastMsg)
    {
        // Mirrors the GameObject overload above for a UILabel; when the component is absent it is
        // added without a UILabel check.
        if (obj.GetComponent<UILocalize_ex>() != null)
        {
            if (PreMsg != null && !PreMsg.Equals(string.Empty))
            {
                obj.GetComponent<UILocalize_ex>().SetPreMsg(PreMsg);
            }

            if (LastMsg != null && !LastMsg.Equals(string.Empty))
            {
                obj.GetComponent<UILocalize_ex>().SetLastMsg(LastMsg);
            }
            if (obj.GetComponent<UILocalize_ex>().key != ((int)key).ToString())
            {
                obj.GetComponent<UILocalize_ex>().key = ((int)key).ToString();
                obj.GetComponent<UILocalize_ex>().Localize();
            }
            else
            {
                obj.GetComponent<UILocalize_ex>().Localize();
            }
        }
        else
        {
            obj.gameObject.AddComponent<UILocalize_ex>();
            if (PreMsg != null && !PreMsg.Equals(string.Empty))
            {
                obj.GetComponent<UILocalize_ex>().SetPreMsg(PreMsg);
            }

            if (LastMsg != null && !LastMsg.Equals(string.Empty))
            {
                obj.GetComponent<UILocalize_ex>().SetLastMsg(LastMsg);
            }
            obj.GetComponent<UILocalize_ex>().key = ((int)key).ToString();
        }
    }



    // 로컬라이즈 라벨 설정하기에 사용될 문자열 매핑
    public void SetLocalTextKey(GameObject obj, int key, params object[] msg)
    {
        // Same as the String_Define.T_String overload, with the int key converted to a string
        // directly.
        if (obj.GetComponent<UILocalize_ex>() != null)
        {
            if (obj.GetComponent<UILocalize_ex>().key != key.ToString() || msg.Length != 0)
            {
                obj.GetComponent<UILocalize_ex>().key = key.ToString();
                obj.GetComponent<UILocalize_ex>().SetAddMsg(msg);
                obj.GetComponent<UILocalize_ex>().Localize();
            }
            else
            {
                obj.GetComponent<UILocalize_ex>().Localize();
            }
        }
        else if (obj.GetComponent<UILabel>() != null)
        {
            obj.AddComponent<UILocalize_ex>();
            if (msg.Length != 0)
            {
                obj.GetComponent<UILocalize_ex>().SetAddMsg(msg);
            }
            obj.GetComponent<UILocalize_ex>().key = key.ToString();
        }
        else
        {
            return;
        }
    }


    // 로컬라이즈 라벨 설정하기에 사용될 문자열 매핑
    public void SetLocalTextKey(UILabel obj, int key, params object[] msg)
    {
        if (obj.GetComponent<UILocalize_ex>() != null)
        {
            if (obj.GetComponent<UILocalize_ex>().key != key.ToString() || msg.Length != 0)
            {
                obj.GetComponent<UILocalize_ex>().key = key.ToString();
                obj.GetComponent<UILocalize_ex>().SetAddMsg(msg);
                obj.GetComponent<UILocalize_ex>().Localize();
            }
            else
            {
                obj.GetComponent<UILocalize_ex>().Localize();
            }
        }
        else
        {
            obj.gameObject.AddComponent<UILocalize_ex>();
            if (msg.Length != 0)
            {
                obj.GetComponent<UILocalize_ex>().SetAddMsg(msg);
            }
            obj.GetComponent<UILocalize_ex>().key = key.ToString();
        }
    }


    // 로컬라이즈 라벨 설정하기에 사용될 문자열 매핑
    public void SetLocalTextKey(GameObject obj, string PreMsg, String_Define.T_String key, string LastMsg, params object[] msg)
    {
        // On an existing component only the key and arguments are updated; PreMsg and LastMsg
        // reach only a newly added component.
        if (obj.GetComponent<UILocalize_ex>() != null)
        {
            if (obj.GetComponent<UILocalize_ex>().key != ((int)key).ToString() || msg.Length != 0)
            {
                obj.GetComponent<UILocalize_ex>().key = ((int)key).ToString();
                obj.GetComponent<UILocalize_ex>().SetAddMsg(msg);
                obj.GetComponent<UILocalize_ex>().Localize();
            }
            else
            {
                obj.GetComponent<UILocalize_ex>().Localize();
            }
        }
        else if (obj.GetComponent<UILabel>() != null)
        {
            // Arguments, prefix and suffix are set before the key, each only when it is non-empty.
            obj.AddComponent<UILocalize_ex>();
            if (msg.Length != 0)
            {
                obj.GetComponent<UILocalize_ex>().SetAddMsg(msg);
            }

            if (PreMsg != null && !PreMsg.Equals(string.Empty))
            {
                obj.GetComponent<UILocalize_ex>().SetPreMsg(PreMsg);
            }

            if (LastMsg != null && !LastMsg.Equals(string.Empty))
            {
                obj.GetComponent<UILocalize_ex>().SetLastMsg(LastMsg);
            }
            obj.GetComponent<UILocalize_ex>().key =  ((int)key).ToString();
        }
        else
        {
            return;
        }
    }


    // 로컬라이즈 라벨 설정하기에 사용될 문자열 매핑
    public void SetLocalTextKey(UILabel obj, string PreMsg, String_Define.T_String key, string LastMsg, params object[] msg)
    {
        // Same split as the GameObject overload: prefix and suffix are applied only when the
        // component is newly added.
        if (obj.GetComponent<UILocalize_ex>() != null)
        {
            if (obj.GetComponent<UILocalize_ex>().key != ((int)key).ToString() || msg.Length != 0)
            {
                obj.GetComponent<UILocalize_ex>().key = ((int)key).ToString();
                obj.GetComponent<UILocalize_ex>().SetAddMsg(msg);
                obj.GetComponent<UILocalize_ex>().Localize();
            }
            else
            {
                obj.GetComponent<UILocalize_ex>().Localize();
            }
        }
        else
        {
            obj.gameObject.AddComponent<UILocalize_ex>();
            if (msg.Length != 0)
            {
                obj.GetComponent<UILocalize_ex>().SetAddMsg(msg);
            }

            if (PreMsg != null && !PreMsg.Equals(string.Empty))
            {
                obj.GetComponent<UILocalize_ex>().SetPreMsg(PreMsg);
            }

            if (LastMsg != null && !LastMsg.Equals(string.Empty))
            {
                obj.GetComponent<UILocalize_ex>().SetLastMsg(LastMsg);
            }
            obj.GetComponent<UILocalize_ex>().key = ((int)key).ToString();
        }
    }


    // 로컬라이즈 라벨 설정하기에 사용될 문자열 매핑
    public void SetLocalTextKey(GameObject obj, string PreMsg, int key, string LastMsg, params object[] msg)
    {
        // int-key counterpart of the overload above; an existing component again ignores PreMsg
        // and LastMsg.
        if (obj.GetComponent<UILocalize_ex>() != null)
        {
            if (obj.GetComponent<UILocalize_ex>().key != key.ToString() || msg.Length != 0)
            {
                obj.GetComponent<UILocalize_ex>().key = key.ToString();
                obj.GetComponent<UILocalize_ex>().SetAddMsg(msg);
                obj.GetComponent<UILocalize_ex>().Localize();
            }
            else
            {
                obj.GetComponent<UILocalize_ex>().Localize();
            }
        }
        else if (obj.GetComponent<UILabel>() != null)
        {
            obj.AddComponent<UILocalize_ex>();
            if (msg.Length != 0)
            {
                obj.GetComponent<UILocalize_ex>().SetAddMsg(msg);
            }

            if (PreMsg != null && !PreMsg.Equals(string.Empty))
            {
                obj.GetComponent<UILocalize_ex>().SetPreMsg(PreMsg);
            }

            if (LastMsg != null && !LastMsg.Equals(string.Empty))
            {
                obj.GetComponent<UILocalize_ex>().SetLastMsg(LastMsg);
            }
            obj.GetComponent<UILocalize_ex>().key = key.ToString();
        }
        else
        {
            return;
        }
    }


    // 로컬라이즈 라벨 설정하기에 사용될 문자열 매핑
    public void SetLocalTextKey(UILabel obj, string PreMsg, int key, string LastMsg, params object[] msg)
    {
        // UILabel form of the int-key overload; the component is added whenever it is absent.
        if (obj.GetComponent<UILocalize_ex>() != null)
        {
            if (obj.GetComponent<UILocalize_ex>().key != key.ToString() || msg.Length != 0)
            {
                obj.GetComponent<UILocalize_ex>().key = key.ToString();
                obj.GetComponent<UILocalize_ex>().SetAddMsg(msg);
                obj.GetComponent<UILocalize_ex>().Localize();
            }
            else
            {
                obj.GetComponent<UILocalize_ex>().Localize();
            }
        }
        else
        {
            obj.gameObject.AddComponent<UILocalize_ex>();
            if (msg.Length != 0)
            {
                obj.GetComponent<UILocalize_ex>().SetAddMsg(msg);
            }

            if (PreMsg != null && !PreMsg.Equals(string.Empty))
            {
                obj.GetComponent<UILocalize_ex>().SetPreMsg(PreMsg);
            }

            if (LastMsg != null && !LastMsg.Equals(string.Empty))
            {
                obj.GetComponent<UILocalize_ex>().SetLastMsg(LastMsg);
            }
            obj.GetComponent<UILocalize_ex>().key = key.ToString();
        }
    }


    // 타 데이터가 동일 할 경우 스크립트상에서 사용 하는 텍스트 문자열 가저오기
    public string GetLocalTextLanguage(String_Define.T_String key)
    {
        // An int's decimal string is never empty, so the IsNullOrEmpty test always takes the
        // lookup path. The text comes from Localization_ex.instance, not directly from
        // m_Localization.
        string Key = ((int)key).ToString();

        string sText = string.IsNullOrEmpty(Key) ? string.Empty : Localization_ex.instance.Get(Key);

        return sText;
    }

    // 타 데이터가 동일 할 경우 스크립트상에서 사용 하는 텍스트 문자열 가저오기
    public string GetLocalTextLanguage(int key)
    {
        // Same lookup for a raw int key.
        string Key = key.ToString();

        string sText = string.IsNullOrEmpty(Key) ? string.Empty : Localization_ex.instance.Get(Key);

        return sText;
    }


    // 타 데이터가 동일 할 경우 스크립트상에서 사용 하는 텍스트 문자열 가저오기
    public string GetLocalTextLanguage(String_Define.T_String key, params object[] msg)
    {
        string Key = ((int)key).ToString();

        string sText = string.IsNullOrEmpty(Key) ? string.Empty : Localization_ex.instance.Get(Key);

        // A call with no extra arguments binds to the overload without params, so the text is
        // returned unformatted there. Here string.Format fills {0}, {1} and so on, and throws
        // FormatException when the text refers to an index beyond the arguments given.
        string sTextConvert = string.Format(sText, msg);

        return sTextConvert;
    }

    // 타 데이터가 동일 할 경우 스크립트상에서 사용 하는 텍스트 문자열 가저오기
    public string GetLocalTextLanguage(int key, params object[] msg)
    {
        string Key = key.ToString();

        string sText = string.IsNullOrEmpty(Key) ? string.Empty : Localization_ex.instance.Get(Key);

        // Formats like the T_String overload; a literal brace in the text has to be doubled ({{ or
        // }}), or string.Format throws.
        string sTextConvert = string.Format(sText, msg);

        return sTextConvert;
    }
}
