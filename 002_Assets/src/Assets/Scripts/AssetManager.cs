/*
 * Keeps one persistent manager that holds loaded asset bundles by string key and the resource
 * version taken from the CDN patch list, and runs the exit path for a new app release. The
 * instance getter finds an existing AssetManager or creates a GameObject that carries one. Awake
 * keeps that object alive across scene loads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AssetManager : MonoBehaviour
{
	private static AssetManager s_Instance = null;
	public static AssetManager instance
	{
		get
		{
			if ( s_Instance == null )
			{
				s_Instance = FindObjectOfType( typeof( AssetManager ) as System.Type ) as AssetManager;
				if ( s_Instance == null )
				{
					GameObject obj = new GameObject( "AssetManager" );
					s_Instance = obj.AddComponent ( typeof( AssetManager ) ) as AssetManager ;
				}
			}
			return s_Instance;
		}
	}

	void OnApplicationQuit()
	{
		// Clearing the cached reference on quit stops the getter from returning a component that
		// is being destroyed at shutdown.
		s_Instance = null;
	}
	
	public void SetResourceVersion( string strVersion )
	{
		m_strVersion = strVersion;
	}

	public string GetResourceVersion()
	{
		// With the CDN switch off, callers get "0" whatever SetResourceVersion stored.
		if ( SettingManager.instance.m_eAllowCDN == SettingManager.SWITCH.ON )
		{
			return m_strVersion;
		}
		return "0";
	}

	void Awake()
	{
		DontDestroyOnLoad (this);
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////
	// Scene 전환 시 리소스 관리
	////////////////////////////////////////////////////////////////////////////////////////////////////
	public void AddAssetBundle( string strKey , AssetBundle asset )
	{
		// Removing first makes a duplicate key replace the old entry instead of making
		// Dictionary.Add throw. The old bundle is only dropped from the dictionary here.
		if ( m_AssetBundleList.ContainsKey( strKey ) )
		{
			m_AssetBundleList.Remove( strKey );
		}
		
		m_AssetBundleList.Add( strKey , asset );
	}
	
	public AssetBundle GetAssetBundle( string strKey )
	{
		if ( m_AssetBundleList.ContainsKey( strKey ) )
		{
			return m_AssetBundleList[ strKey ];
		}
		
		return null;
	}
	
	public void ClearAllAssetList()
	{
		// Only forgets the references; nothing here unloads the bundles.
		m_AssetBundleList.Clear();
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////////////
	// New Version Release Check 관련 로직 처리
	////////////////////////////////////////////////////////////////////////////////////////////////////
	public void NewAppRelease ()
	{
		StartCoroutine( "NewAppReleaseSchedule" );
	}
	
	IEnumerator NewAppReleaseSchedule()
	{
		SysComManager.instance.ViewDelayFrame( "AssetManager.NewAppReleaseSchedule" );
		// Wipes every cached download, waits one second with the delay frame shown, opens the
		// download URL if the packet gives one, then quits.
		Caching.CleanCache();
		yield return new WaitForSeconds( 1.0f );
		SysComManager.instance.HideDelayFrame( "AssetManager.NewAppReleaseSchedule" );
		
		if ( CheckVerPacket.instance.GetNewAppDownURL() != string.Empty )
		{
			Application.OpenURL( CheckVerPacket.instance.GetNewAppDownURL() );
		}
		
		Application.Quit();
	}

	// Variable
	string m_strVersion = "0";
	Dictionary <string, AssetBundle> m_AssetBundleList = new Dictionary <string, AssetBundle> ();
}
