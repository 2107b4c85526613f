using UnityEngine;

/// <summary>
/// Texts and the title image in the system language: Chinese, else English.
/// </summary>
public class LocalizationTool : MonoBehaviour 
{
	//单例模式
	private static LocalizationTool _Instance;
	public static LocalizationTool Instance 
	{
		get 
		{
			if (_Instance == null) 
			{
				_Instance = FindObjectOfType (typeof(LocalizationTool)) as LocalizationTool;
				if (_Instance == null) 
				{
					GameObject container = new GameObject("_LocalizationTool");
					DontDestroyOnLoad (container);
					_Instance = container.AddComponent<LocalizationTool>();
				}
			}
			return _Instance;
		}
	}

	public enum LabelID { TAP_RIGHT, TAP_LEFT, REVIVE, LEVEL, SCORE, BEST, WIN, LOSE }

	// One text per LabelID, in the enum's order.
	string[] _TextChinese = { "点击右边加速", "点击左边刹车", "复活", "关卡", "得分", "最高分", "胜利", "失败" };
	string[] _TextEnglish = { "Tap right to speed up", "Tap left to brake", "Revive", "Level", "Score", "Best", "You Win", "You Lose" };

	void Awake () 
	{
		_Instance = this;
		DontDestroyOnLoad (_Instance.gameObject);
	}

	bool IsChinese()
	{
		return Application.systemLanguage == SystemLanguage.Chinese;
	}

	public string SetText(LabelID id)
	{
		return IsChinese () ? _TextChinese[(int)id] : _TextEnglish[(int)id];
	}

	/// <summary>
	/// The title holds one child per language, Chinese and English; only the system language's is shown.
	/// </summary>
	public void SetImg(Transform title)
	{
		title.Find ("Chinese").gameObject.SetActive (IsChinese ());
		title.Find ("English").gameObject.SetActive (!IsChinese ());
	}
}
