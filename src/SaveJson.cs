/*
 * Reports one download count to the server per install. On start it skips the request if the
 * PlayerPrefs key "instaled1" already holds "true". Otherwise it posts the package name and waits
 * for the reply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using UnityEngine.Events;

public class SaveJson : MonoBehaviour
    {
        WWWForm wwwForm;
        string url = "http://adservice.example/prank_adservice/updatedownloadcount.php";
        string jsonmy;
        IEnumerator Start()
            {
                if (PlayerPrefs.GetString("instaled1") == "true")
                {
                    Debug.Log("Already installed");
                }
                else
                {
                    wwwForm = new WWWForm();
                    wwwForm.AddField("packagename", "com.stringart.linepuzzle2");
            
                        WWW www = new WWW(url, wwwForm);
                        yield return www;
            
                                jsonmy = www.text;
                                Debug.Log(jsonmy);
                                // The flag is set only when the request reports no error, so a
                                // failed report is tried again on the next launch.
                                if (string.IsNullOrEmpty(www.error))
                                {
                                    Debug.Log("Count++");
                                    PlayerPrefs.SetString("instaled1", "true");
                                }
                        }
            }
            
                private void Update()
                    {
                    
                        }
    }
