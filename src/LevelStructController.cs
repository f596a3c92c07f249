/*
 * Declares plain data holders for chapters and their levels, plus a controller. The controller
 * keeps a main-controller reference and a chapter list, which Initliazition resets to empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChapterTemp
{
	public string chapterName;
	public int chapterNum;
	/// <summary>
	/// Holds the chapter's levels in list order.
	/// </summary>
	public List<LevelStruct> levels;
}

public class LevelStruct
{
	public int subordinateSection;
	public int levelID;
	public string levelNameEN;
	public string levelNameCN;
	public int needFTG;
	public int rewardGold;
	public int startStoryID;
	public int middleStoryID;
	public int endStoryID;
	public string oneStarNeedType;
	public int oneStarNeedNumber;
	public int oneStarRewardType;
	public int oneStarRewardNumber;
	public string twoStarNeedType;
	public int twoStarNeedNumber;
	public int twoStarRewardType;
	public int twoStarRewardNumber;
	public string thirdStarNeedType;
	public int thirdStarNeedNumber;
	public int thirdStarRewardType;
	public int thirdStarRewardNumber;
	/// <summary>
	/// Stored as a Vector3, not parsed here.
	/// </summary>
	public Vector3 placeOfBirth;
}

public class LevelStructController 
{
	protected BearMainController m_mainController;
	protected List<ChapterTemp> m_chapter;
	/// <summary>
	/// Created with the controller, so it is never null.
	/// </summary>
	protected ChapterTemp m_chaperTemp = new ChapterTemp();
	protected TextAsset m_levelsInfo;
	private string m_placeOfBirthStr;


	internal BearMainController MainControllerMemory 
	{
		get
		{
			return m_mainController;
		}
		set
		{
			m_mainController = value;
		}
	} 

	/// <summary>
	/// Returns the live list, not a copy, so a caller's edits change the controller's chapters.
	/// </summary>
	internal List<ChapterTemp>  ChapterMemory
	{
		get
		{
			return m_chapter;
		} 
		set
		{
			m_chapter = value;
		}
	}

	internal TextAsset LevelsInfoMemory
	{
		get 
		{
			return m_levelsInfo;
		}
		set
		{
			m_levelsInfo = value;
		}
	}

	/// <summary>
	/// Assigns a fresh empty list, so calling this again discards any chapters already added. The
	/// main controller must be passed first, since the list is created after it is stored.
	/// </summary>
	internal void Initliazition(BearMainController mainController)
	{
		MainControllerMemory = mainController;
		m_chapter = new List<ChapterTemp> ();

		IniFunc();
	}

	private void IniFunc()
	{

	}



}
