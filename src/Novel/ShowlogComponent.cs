/*
 * Opens the log screen by disabling event clicks, showing the log canvas, then creating one
 * LogContent prefab instance per stored log entry under the scroll view's content, in list order.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

// ログ関連
namespace Novel
{
    /// <summary>
    /// <para>log:モード:1</para>
    /// ログを表示
    /// </summary>
	public class ShowlogComponent  : AbstractComponent
	{
		/// <summary>
		/// Both collections stay empty, so this tag takes no required or optional parameters.
		/// </summary>
		public ShowlogComponent ()
		{
            // 引数の順番を入替えないこと！
            arrayVitalParam = new List<string>();   // 必須パラメータ
            originalParam = new Dictionary<string, string>();   // オプションパラメータ
		}

		public override void start ()
		{
            // Turned off so clicks don't advance events behind the log; this method never
            // re-enables it.
            StatusManager.enableEventClick = false;

            GameObject.Find("CanvasLog").GetComponent<Canvas>().enabled = true;
            List<string> logs = NovelSingleton.GameManager.logManager.getLogList();
            GameObject prefab = Resources.Load(GameSetting.PATH_PREFAB + "LogContent") as GameObject;
            GameObject content = GameObject.Find("CanvasLog/ScrollView/Content");
            foreach (string log in logs)
            {
                GameObject obj = (GameObject)GameObject.Instantiate(prefab);
                obj.GetComponentInChildren<Text>().text = log;
                // Each entry is appended as a child, so display order follows the log list.
                obj.transform.parent = content.transform;
            }

        }
    }
}
