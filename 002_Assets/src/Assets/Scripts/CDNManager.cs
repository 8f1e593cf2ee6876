/*
 * Downloads a JSON patch list from a CDN and then each asset bundle it names, hands the bundles to
 * AssetManager, and loads scene 1 additively when all succeed. StartCDNGame resets state and runs
 * AllLoadAssetSchedule. That waits on DownPatchListSchedule, which polls LoadPatchListSchedule
 * under a time limit, and then starts DownAssetStartGameSchedule. The coroutines talk only through
 * shared fields: workers set m_eDownLoadState back to WAIT and then to SUCCESS or FAIL while
 * waiters poll it. m_bViewAskDownloadUI holds downloading until some outside caller clears it
 * through SetViewAskDownloadUI(false).
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CDNManager : MonoBehaviour
{
	////////////////////////////////////////////////////////////////////////////////////////////////////
	// CDN 로직 관리를 위한 클래스 변수들
	////////////////////////////////////////////////////////////////////////////////////////////////////
	private class AssetInfo
	{
		/// <summary>
		/// Filled from the patch list JSON by field name. type is the key the bundle is stored
		/// under in AssetManager, name is appended to the bundle URL, and downstring is the label
		/// shown while that bundle downloads.
		/// </summary>
		public string type = string.Empty;
		public string name = string.Empty;
		public string downstring = string.Empty;
	}
	private class AssetInfoList
	{
		/// <summary>
		/// Defaults apply when the JSON omits a key. bClearCaching set to true makes
		/// DownLoadAssetSchedule wipe the cache before it checks what is missing.
		/// </summary>
		public string RSversion = "0";
		public List<AssetInfo> assetinfolist = new List<AssetInfo>();
		public bool bClearCaching;
	}
	
	public enum DOWNLOAD_STATE
	{
		WAIT	= 0,
		SUCCESS	= 1,
		FAIL	= 2,
	}


	////////////////////////////////////////////////////////////////////////////////////////////////////
	// CDN Manager Init 처리
	////////////////////////////////////////////////////////////////////////////////////////////////////
	private static CDNManager s_Instance = null;
	public static CDNManager instance 
	{
		get
		{
			if ( s_Instance == null )
			{
				s_Instance = FindObjectOfType( typeof( CDNManager ) as System.Type ) as CDNManager;
				if ( s_Instance == null )
				{
					GameObject obj = new GameObject( "CDNManager" );
					s_Instance = obj.AddComponent ( typeof( CDNManager ) ) as CDNManager ;
				}
			}
			return s_Instance;
		}
	}
	
	void OnApplicationQuit()
	{
		s_Instance = null;
	}

	private void InitCDNConfig()
	{
		Caching.maximumAvailableDiskSpace = 1024 * 1024 * 100; //100MB
		m_bClearCaching = false;
		m_bIsViewLoadGage = false;
		m_bViewAskDownloadUI = false;
		m_iDownStartCount = 0;

		// The list path and every bundle path are built by plain concatenation onto this string.
		// For example, base B with QA version "3" requests B + "list_3.txt".
		m_strBundleURL = CheckVerPacket.instance.GetNewAppDownURL();
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////////////
	// Scene Level 리소스 네트웍 로드 처리
	////////////////////////////////////////////////////////////////////////////////////////////////////
	public void StartCDNGame()
	{
		InitCDNConfig();
		
		StartCoroutine( "AllLoadAssetSchedule" );
	}
	
	IEnumerator LoadPatchListSchedule()
	{
		// Set to WAIT before the first yield, so DownPatchListSchedule's loop sees a run in
		// progress rather than a stale result.
		m_eDownLoadState = DOWNLOAD_STATE.WAIT;

		string strOpenListURL = m_strBundleURL + "list_" + SettingManager.instance.m_szQAVersion + ".txt";
		WWW www = new WWW( strOpenListURL );
		yield return www;
		
		if ( www.error != null )
		{
			www.Dispose();
			www = null;
			m_eDownLoadState = DOWNLOAD_STATE.FAIL;
		}
		else
		{
			string strPatchList = www.text;
			
			// The count, the cache flag and the resource version are all stored before SUCCESS is
			// set, so anything that sees SUCCESS finds them filled in.
			m_stAssetPatchInfo = JsonFx.Json.JsonReader.Deserialize<AssetInfoList>( strPatchList );
			m_iTotalAssetNum = m_stAssetPatchInfo.assetinfolist.Count;
			m_bClearCaching = m_stAssetPatchInfo.bClearCaching;
			AssetManager.instance.SetResourceVersion( m_stAssetPatchInfo.RSversion );

			www.Dispose();
			www = null;
			m_eDownLoadState = DOWNLOAD_STATE.SUCCESS;
		}
	}
	
	/// <summary>
	/// Never sets SUCCESS: a good download leaves the state at WAIT and an error sets FAIL, which
	/// the caller checks after each bundle. A cached copy with the same URL and iVersion is loaded
	/// instead of downloading again.
	/// </summary>
	IEnumerator LoadAssetBundleSchedule( string strAssetType , string strAssetName , int iVersion )
	{
		string strPathName = m_strBundleURL + strAssetName;
		
		m_objPacthValue.GetComponent<UISlider>().sliderValue = 100.0f;
		m_wwwAsset = WWW.LoadFromCacheOrDownload( strPathName , iVersion );
		// m_wwwAsset is assigned before this flag goes true because Update reads its progress
		// whenever the flag is set.
		m_bIsViewLoadGage = true;
		yield return m_wwwAsset;
		m_bIsViewLoadGage = false;
		
		if ( m_wwwAsset.error != null )
		{
			m_wwwAsset.Dispose();
			m_wwwAsset = null;
			m_eDownLoadState = DOWNLOAD_STATE.FAIL;
		}
		else
		{
			// Bundles are stored by type, so two list entries with the same type leave only the
			// later bundle in AssetManager.
			AssetManager.instance.AddAssetBundle( strAssetType , m_wwwAsset.assetBundle );
			m_wwwAsset.Dispose();
			m_wwwAsset = null;
		}
	}

	public bool GetViewAskDownloadUI()
	{
		return m_bViewAskDownloadUI;
	}

	public void SetViewAskDownloadUI( bool bFlag )
	{
		m_bViewAskDownloadUI = bFlag;
	}

	IEnumerator DownLoadAssetSchedule()
	{
		m_eDownLoadState = DOWNLOAD_STATE.WAIT;
		
		if ( m_bClearCaching )
		{
			Caching.CleanCache();
		}

		while( !Caching.ready ) yield return null;		// 캐싱될때까지 프로세스 정지.
		
		foreach( AssetInfo stAssetInfo in m_stAssetPatchInfo.assetinfolist )
		{
			// Checks version 1, the same version used for downloading below. One uncached entry is
			// enough to show the confirm UI and stop scanning. If all entries are cached, no
			// prompt appears and every bundle loads from cache.
			if ( !Caching.IsVersionCached( m_strBundleURL + stAssetInfo.name , 1 ) )
			{
				m_objDownEnableUI.SetActive(true);
				m_bViewAskDownloadUI = true;
				break;
			}
		}
		
		// Waits here until an outside caller runs SetViewAskDownloadUI(false).
		while(m_bViewAskDownloadUI)
		{
			yield return null;
		}
		
		// m_iDownStartCount is reset only in InitCDNConfig. After a failure, a retry resumes at
		// the bundle that failed instead of starting over.
		while( m_iDownStartCount < m_stAssetPatchInfo.assetinfolist.Count )
		{
			// For example, the third of five entries shows its downstring followed by " (3/5)".
			m_objDownRate.GetComponent<UILabel>().text = m_stAssetPatchInfo.assetinfolist[ m_iDownStartCount ].downstring + " (" + ( m_iDownStartCount + 1 ) + "/" + m_iTotalAssetNum + ")" ;

			yield return StartCoroutine( 
				LoadAssetBundleSchedule( m_stAssetPatchInfo.assetinfolist[ m_iDownStartCount ].type
				                        ,m_stAssetPatchInfo.assetinfolist[ m_iDownStartCount ].name
				                        ,1 ) );
			
			if ( m_eDownLoadState == DOWNLOAD_STATE.FAIL )
			{
				yield break;		// AssetChache Fail !!
			}
			
			m_iDownStartCount++;
		}
		
		m_eDownLoadState = DOWNLOAD_STATE.SUCCESS;		// Asset Download SUCCESS
	}
	
	IEnumerator AllLoadAssetSchedule()
	{
		yield return StartCoroutine( "DownPatchListSchedule" );
		
		if ( m_eDownLoadState == DOWNLOAD_STATE.FAIL )
		{
			SysComManager.instance.ViewErrorCheck( (int)SysComManager.SYSTEM_ERROR.CLIENT_CDN_DOWN_ERROR );		// 리스트 받아오기 실패
			yield break;
		}
		
		// If the list timed out, the state is still WAIT and neither branch runs.
		// DownPatchListSchedule has already shown the error.
		if ( m_eDownLoadState == DOWNLOAD_STATE.SUCCESS )
		{
			StartCoroutine( "DownAssetStartGameSchedule" );		// 실제 리소스 받아오기 스케쥴링 시작
		}
	}

	IEnumerator DownPatchListSchedule()
	{
		float fDownBeginTime = Time.time;
		StartCoroutine( "LoadPatchListSchedule" );
		
		while( m_eDownLoadState == DOWNLOAD_STATE.WAIT )
		{
			// 다운로드 성공전까지 Yield로 계속 기다린다.
			yield return null;
			
			// The limit is counted from when the request started. On timeout the error is shown,
			// but LoadPatchListSchedule keeps running and can still set the state later.
			if ( ( Time.time - fDownBeginTime ) > SettingManager.instance.GetCDNListWaitTime() )
			{
				SysComManager.instance.ViewErrorCheck( (int)SysComManager.SYSTEM_ERROR.CLIENT_CDN_DOWN_ERROR );		// 리스트 받아오기 실패
				yield break;
			}
		}
	}

	IEnumerator DownAssetStartGameSchedule()
	{
		// The started coroutine runs up to its first yield right away, so the state is WAIT before
		// the loops below. The prompt flag is only already set if Caching was ready.
		StartCoroutine( "DownLoadAssetSchedule" );
		while ( m_bViewAskDownloadUI )
		{
			yield return null;
		}

		// The total time limit starts after the prompt is answered, so time spent on the prompt
		// does not count.
		float fDownBeginTime = Time.time;
		
		while( m_eDownLoadState == DOWNLOAD_STATE.WAIT )
		{
			// 다운로드 성공전까지 Yield로 계속 기다린다.
			yield return null;
			
			if ( ( Time.time - fDownBeginTime ) > SettingManager.instance.GetCDNTotalWaitTime() )
			{
				SysComManager.instance.ViewErrorCheck( (int)SysComManager.SYSTEM_ERROR.CLIENT_CDN_ASSETDOWN_ERROR );
				yield break;
			}
		}
		
		// Reached on FAIL or SUCCESS. Only SUCCESS goes on to load scene index 1 additively on top
		// of the current scene.
		if ( m_eDownLoadState == DOWNLOAD_STATE.FAIL )
		{
			SysComManager.instance.ViewErrorCheck( (int)SysComManager.SYSTEM_ERROR.CLIENT_CDN_ASSETDOWN_ERROR );
			yield break;
		}
		
		SysComManager.instance.ViewDelayFrame( "CDNManager.DownAssetStartGameSchedule()" );
		LocalizeManager.instance.LoadFontResource();
		Application.LoadLevelAdditive( 1 );				// 다운로드 성공시 메인씬 로드!
		IntroManager.instance.m_objLoadingBar.SetActive( false );
	}

	public void RetryDownAssetStartGame()
	{
		// Reruns the bundle pass, starting from the m_iDownStartCount value left by the failed
		// run.
		StartCoroutine( "DownAssetStartGameSchedule" );
	}

	void Update()
	{
		////////////////////////////////////////
		// Loading 진행율에 따른 텍스트값 표시
		if ( m_bIsViewLoadGage == true )
		{
			// While progress is still zero the slider shows full at 1.0; after that it follows
			// progress in the 0 to 1 range.
			if ( m_wwwAsset.progress <= 0.0f )
			{
				m_objPacthValue.GetComponent<UISlider>().sliderValue = 1.0f;
			}
			else
			{
				m_objPacthValue.GetComponent<UISlider>().sliderValue = m_wwwAsset.progress;
			}
		}
	}
	
	// Defines
	public GameObject m_objPacthValue;
	public GameObject m_objDownRate;
	public GameObject m_objDownEnableUI;

	// Variable
	private string m_strBundleURL;
	private string m_strVersion;
	private WWW m_wwwAsset;
	private AssetInfoList m_stAssetPatchInfo;
	
	private bool m_bIsViewLoadGage;
	private bool m_bClearCaching;
	private bool m_bViewAskDownloadUI;
	private int m_iTotalAssetNum;
	private int m_iDownStartCount;
	
	private DOWNLOAD_STATE m_eDownLoadState;
}
