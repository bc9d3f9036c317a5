/*
 * Fills a grid of app tiles from a server list, links each tile to its store page, and loads a
 * full-screen interstitial ad. Start posts a package name and parses the reply's "data" array with
 * LitJson. For each entry it reuses or clones a tile, then sets the tile's text, size and click
 * handler and waits for its icon. packageNames shares its indices with the tiles, so ButtonClick
 * can turn a click into a store link. Update slides the container while a mouse button is held,
 * and Btnclk leaves for the start scene after a delay.
 */
using System.Collections;
using LitJson;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class Jsonstring : MonoBehaviour
{
    JsonData items;
    TextAsset txt;
    private string[] packageNames;
    private string[] appNames;
    WWWForm wwwForm;
    string jsonmy;

        /// <summary>
        /// Loading starts at Start so the ad has time to be ready by the time StartBtnClick checks
        /// IsLoaded.
        /// </summary>
        private void RequestInterstitial()
            {
                string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

                this.interstitial = new InterstitialAd(adUnitId);

                // Create an empty ad request.
                AdRequest request = new AdRequest.Builder().Build();
                // Load the interstitial with the request.
                this.interstitial.LoadAd(request);
            }

    IEnumerator Start()
    {
        RequestInterstitial();

        wwwForm = new WWWForm();
        wwwForm.AddField("packagename", "com.stringart.linepuzzle2");

        // The form makes this a POST. The coroutine resumes only once the reply arrives, and an
        // empty reply leaves the grid as it is.
        WWW www = new WWW(url,wwwForm);
        yield return www;
            
                jsonmy = www.text;

        if (!string.IsNullOrEmpty(jsonmy))
        {
            items = JsonMapper.ToObject(jsonmy);
            // All three arrays take the entry count, so entry i, tile i and packageNames[i] stay
            // aligned.
            packageNames = new string[items["data"].Count];
            appNames = new string[items["data"].Count];
            btns = new Button[items["data"].Count];

            for (int i = 0; i < items["data"].Count; i++)
            {
                // Existing tiles are reused. Once i reaches the existing count, the previous tile
                // is cloned and placed one column further on.
                if (mainContainer.transform.GetChild (0).transform.childCount<= i)
                {
                    GameObject Bi = Instantiate(mainContainer.transform.GetChild(0).transform.GetChild(i - 1).gameObject);
                    Bi.name = "" + i;
                    Bi.transform.SetParent(mainContainer.transform.GetChild(0).transform);

                    // Columns step by 230 from -460 to 460, five per row. A previous tile at 230
                    // puts the new one at 460 on the same y, and one at 460 wraps to -460, 300
                    // units lower.
                    if (mainContainer.transform.GetChild(0).transform.GetChild(i - 1).GetComponent<RectTransform>().anchoredPosition.x == -460)
                    {
                        Bi.GetComponent<RectTransform>().anchoredPosition = new Vector3(-230, mainContainer.transform.GetChild(0).transform.GetChild(i - 1).GetComponent<RectTransform>().localPosition.y, 0);
                    }
                    else if (mainContainer.transform.GetChild(0).transform.GetChild(i - 1).GetComponent<RectTransform>().anchoredPosition.x == -230)
                    {
                        Bi.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, mainContainer.transform.GetChild(0).transform.GetChild(i - 1).GetComponent<RectTransform>().localPosition.y, 0);
                    }

                    else if (mainContainer.transform.GetChild(0).transform.GetChild(i - 1).GetComponent<RectTransform>().anchoredPosition.x == 0)
                    {
                        Bi.GetComponent<RectTransform>().anchoredPosition = new Vector3(230, mainContainer.transform.GetChild(0).transform.GetChild(i - 1).GetComponent<RectTransform>().localPosition.y, 0);
                    }

                    else if (mainContainer.transform.GetChild(0).transform.GetChild(i - 1).GetComponent<RectTransform>().localPosition.x == 230)
                    {
                        Bi.GetComponent<RectTransform>().localPosition = new Vector3(460, mainContainer.transform.GetChild(0).transform.GetChild(i - 1).GetComponent<RectTransform>().localPosition.y, 0);
                    }

                    else if (mainContainer.transform.GetChild(0).transform.GetChild(i - 1).GetComponent<RectTransform>().localPosition.x == 460)
                    {
                        Bi.GetComponent<RectTransform>().localPosition = new Vector3(-460, mainContainer.transform.GetChild(0).transform.GetChild(i - 1).GetComponent<RectTransform>().localPosition.y - 300, 0);
                    }
                }

				                // The tile's child 1 holds the name Text and child 2 the icon
				                // Image.
				                mainContainer.transform.GetChild (0).transform.GetChild (i).transform.GetChild (1).GetComponent<Text> ().text = "" + items ["data"] [i] ["app_name"];
				
				string imgUrl = "" + items ["data"] [i] ["app_icon"];

				                mainContainer.transform.GetChild(0).transform.GetChild(i).gameObject.GetComponent<Button>().enabled = true;
				                // Size follows the screen: 1920 by 1080 gives about 287 by 432.
				                mainContainer.transform.GetChild(0).transform.GetChild(i).GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width / 6.7f, Screen.height / 2.5f);
				                // The copy matters because the lambda would otherwise capture the
				                // shared loop variable, and every button would then use its final
				                // value.
				                int index = i;
				                mainContainer.transform.GetChild(0).transform.GetChild(i).gameObject.GetComponent<Button>().onClick.AddListener(() => ButtonClick(index));

                packageNames[i] = "" + items["data"][i]["package_name"];
                appNames[i] = "" + items["data"][i]["app_name"];

                // Each icon is awaited before the next entry is handled, so the tiles fill in one
                // at a time.
                WWW www2 = new WWW(imgUrl);
                        yield return www2;
                        
                                if (string.IsNullOrEmpty(www2.text))
                                {
                                    Debug.Log("Poor Connection");
                                }
                                else
                                {
                                    // LoadImageIntoTexture replaces the 1 by 1 size with the
                                    // downloaded image's own dimensions.
                                    Texture2D tex2 = new Texture2D(1, 1);
                                    
                                    www2.LoadImageIntoTexture(tex2);
                                    // The sprite spans the whole texture, with its pivot at the
                                    // centre.
                                    mainContainer.transform.GetChild(0).transform.GetChild(i).transform.GetChild(2).GetComponent<Image>().sprite = Sprite.Create(tex2, new Rect(0, 0, tex2.width, tex2.height), Vector2.one / 2);
                                }
                                www2.Dispose();

            }
        }
    }

        private IEnumerator waitCo()
            {
                yield return new WaitForSeconds(3);
            }

    /// <summary>
    /// b is the tile index captured at setup and picks the matching package name.
    /// </summary>
    void ButtonClick(int b)
    {
        GetComponent<AudioSource>().Play();
        string url = "https://play.google.com/store/apps/details?id=" + packageNames[b];
        Debug.Log(url);
        Application.OpenURL(url);
    }

    void Update ()
    {
            // Holding the middle button moves the container toward y 657, and holding the left
            // button moves it toward y 0, at 10 units per second.
            if (Input.GetMouseButton (2))
		{
				mainContainer.transform.position = Vector2.MoveTowards (mainContainer.transform.position, new Vector3 (mainContainer.transform.position.x, 657, 0), 10 * Time.deltaTime);
		}
		if (Input.GetMouseButton (0))
		{ 
				mainContainer.transform.position = Vector2.MoveTowards (mainContainer.transform.position, new Vector3 (mainContainer.transform.position.x, 0, 0), 10 * Time.deltaTime);
        }
    }

        public void BtnClick()
            {
                GetComponent<AudioSource>().Play();
                string url = "http://privacy.example/2018/02/privacy-policy.html";
                Debug.Log(url);
                Application.OpenURL(url);
            }
        string url = "http://adservice.example/prank_adservice/getalladsnew.php";
        public GameObject mainContainer;
        Button[] btns;
        InterstitialAd interstitial;
        
        /// <summary>
        /// Invoke finds StartBtnClick by its name, so renaming that method silently stops the
        /// delayed call.
        /// </summary>
        public void Btnclk()
            {
                Invoke("StartBtnClick", 3f);
            }

        public void StartBtnClick()
            {
                GetComponent<AudioSource>().Play();
                SceneManager.LoadScene("Start");

                // If the ad has not finished loading, the scene change goes ahead without it.
                if (this.interstitial.IsLoaded())
                {
                    this.interstitial.Show();
                    Debug.Log("SHOW AD XXX");
                }
            }
}
