/*
 * Runs the startup loading screen. Awake shows the logo page, and 2.2 seconds later CloseLogo
 * hides it and starts a coroutine that caches prefabs, loads the staff walking sprite sets, then
 * loads MainRoomScene in the background with activation held back. Each loading step advances the
 * stage counter, which FixedUpdate combines with the scene load progress to size the loading bar.
 * Once the coroutine sets canLoad, FixedUpdate shows Complete and lets the scene activate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Audio;
using System.Xml.Serialization;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using DataObject;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.CrashLog;

namespace AssemblyCSharp
{
	public class ResourceManager : MonoBehaviour
	{
		private int runner; //所花時間
		private int stage;
		private float total=85; //資源數量+場景數量
		private AsyncOperation progress;
		/// <summary>
		/// Set in Awake, so GetInstance returns null before this component has woken.
		/// </summary>
		private static ResourceManager instance; 
		public RectTransform loadingBar;
		public Text  loadingText;
		public Image loadingImage;
		public RectTransform LogoPage;   
		public Image BlackMask;
		public AudioSource playClip;
		List<string> loadItem = new List<string>(); 
		Dictionary<string, GameObject> cachedResource = new Dictionary<string, GameObject>();
		bool canLoad;
		bool Loading;
        /// <summary>
        /// Returns the prefab cached during loading when that path was loaded there; otherwise it
        /// loads synchronously from Resources on every call and does not add the result to the
        /// cache.
        /// </summary>
        public GameObject LoadGameObjectResource(string path)
        {
            if (cachedResource.ContainsKey(path))
            {
                return cachedResource[path];
            }
            else
            {
                return (GameObject)Resources.Load(path) as GameObject;
            }
        }


		void Awake(){			
            Loading = false;
            canLoad=false;
			instance=this;			
            if (!LogoPage.gameObject.activeSelf)
            {
                LogoPage.gameObject.SetActive(true);
            }
            BlackMask.color = new Color(0, 0, 0, 0);

            // Loading only begins when CloseLogo runs, 2.2 seconds after Awake.
            Invoke("CloseLogo", 2.2f);
        }

        void CloseLogo()
        {            
            LogoPage.gameObject.SetActive(false);             
            StartLoad();
        }
        public static ResourceManager GetInstance()
        {
            return instance;
        }
		
		void StartLoad(){
			Debug.Log("Stage1");
            Debug.Log("Stage2");                    
            LoadAll();
            Debug.Log("Stage3");
        }
		private void LoadAll(){
			StartCoroutine(LoadGameObjectResources());
            // A stored SOUND_SWITCH_KEY of 1 skips the background clip; the loading coroutine
            // above has already started either way.
            if (PlayerPrefs.HasKey("SOUND_SWITCH_KEY"))
            {
                if (PlayerPrefs.GetInt("SOUND_SWITCH_KEY") == 1)
                {
                    return;
                }
            }           
            if (playClip != null)
            {
                playClip.Play();
            }
            
        }
		
		IEnumerator LoadGameObjectResources()
	    {
            Debug.Log("Stage4");
            for (int i = 0; i < loadItem.Count; i++)
			{
				string name = loadItem[stage];
				var req = Resources.LoadAsync<GameObject>(name);
				yield return req;
                Debug.Log(name);
                cachedResource.Add(name,(GameObject)req.asset);
				DrawBar();
			}

            for (int i = 1; i < 30; i++)
            {
                Sprite[] sprites_0 = Resources.LoadAll<Sprite>("Melsatix/CharImage/Staff_" + i + "/WalkRear");
                Sprite[] sprites_1 = Resources.LoadAll<Sprite>("Melsatix/CharImage/Staff_" + i + "/WalkFront");
                yield return new WaitForSeconds(0.1f);//避免畫面ＬＡＧ
                DrawBar();
            }
            Debug.Log("Stage5");

            // With activation disabled, Unity halts the scene load at 0.9 progress, so the loop
            // waits for 0.9 rather than 1.0, and the switch happens only when FixedUpdate allows
            // it.
            progress = Application.LoadLevelAsync("MainRoomScene");
            progress.allowSceneActivation = false;           
            while (progress.progress < 0.9f)
            {
                Debug.Log("progress.progress = " + progress.progress);
                yield return null;
            }

            canLoad = true;
            Debug.Log("Stage6");
        }
		void DrawBar()
		{
			stage=stage+1;
		}
        void OnDestroy()
        {
            progress = null;
        }

		
		/// <summary>
		/// Recomputed every fifth fixed step as (stage + 67 × scene progress) / total; for example
		/// stage 29 with progress 0.5 gives (29 + 33.5) / 85 ≈ 0.74.
		/// </summary>
		void FixedUpdate () {
			if (runner % 5 == 0){
				if (progress != null)
				{
					loadingBar.transform.localScale=new Vector3((stage+progress.progress*67)/total,1.0f,1.0f);
				}
				else
				{
					loadingBar.transform.localScale=new Vector3(stage/total,1.0f,1.0f);
				}


            }
			runner=runner+1;
		
		    // Loading makes this block run once after canLoad is set; loadingText must carry an
		    // AutoDotDot component.
		    if (canLoad && Loading==false){
                Loading = true;
                loadingText.GetComponent<AutoDotDot>().Stop();
                loadingText.text = "Complete";
                progress.allowSceneActivation = true;                
			}
		}
	}

}
