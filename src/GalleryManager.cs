/*
 * Records whether each gallery picture is unlocked, for every level, difficulty and medal, and
 * saves the 3-D template array as a comma string under the PlayerPrefs key "gallery". Awake sizes
 * the array from the enum name counts and then loads it, or creates and saves a zeroed one.
 * validCondition marks entries and saves straight away. Textures returned by
 * getTextureForCondition are kept in picturesLoaded and unloaded when a new level loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class GalleryManager : MonoBehaviour
{
	private static GalleryManager mInst;
	[HideInInspector]
	public int sizeLevel;
	[HideInInspector]
	public int sizeDifficulty;
	[HideInInspector]
	public int sizeMedal;
	
	public static GalleryManager instance
	{
		get{return mInst;}
	}
	
	private List<Texture2D> picturesLoaded;
	
	public enum LevelsGallery
	{
		SLIDINGPUZZLE
		, TOWER
		, WHACKAMOLE
		, MEMORY
	}
	
	private int[,,] template;//3dimensions levels:difficulties:medals format is slidingpuzzle:easy_____1:0
															//											 _____2:0
															//											 _____3:0
															//											:medium_1:0
															//											______2:0
															//											______3:0
	
	void Awake()
	{
		if(mInst == null)
		{
			mInst = this;
		}
		else
		{
			Destroy(gameObject);
		}
		
		sizeLevel = System.Enum.GetNames(typeof(LevelsGallery)).Length;
		sizeDifficulty = System.Enum.GetNames(typeof(GameManager.Difficulty)).Length;
		sizeMedal = System.Enum.GetNames(typeof(ScoreManager.Medal)).Length - 1;//NONE removed
		load();
		DontDestroyOnLoad(this);
	}
	
	void OnLevelWasLoaded()
	{
		if(picturesLoaded!=null && picturesLoaded.Count>0)
		{
			foreach(Texture2D tex in picturesLoaded)
			{
				Resources.UnloadAsset(tex);
			}
			picturesLoaded.Clear();
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		picturesLoaded = new List<Texture2D>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void validCondition(LevelsGallery lvl, ScoreManager.Medal medal, GameManager.Difficulty difficulty)
	{
		// Only single-player results unlock pictures, and a NONE medal unlocks nothing.
		if(GameManager.instance.numberOfPlayer<2 && medal != ScoreManager.Medal.NONE)
		{
			// This marks the given medal index and every index above it up to bronze. For example,
			// medal 1 sets indices 1 and 2.
			for(int i = (int)medal ; i <= (int)ScoreManager.Medal.BRONZE ; i++)
				template[(int)lvl, (int)difficulty, i ] = 1;
			
			save();
		}
	}
	
	public Texture2D getTextureForCondition(LevelsGallery lvl, ScoreManager.Medal medal, GameManager.Difficulty difficulty)
	{
		
		// The resource number is lvl*9 + difficulty*3 + medal + 1, padded to two digits; for
		// example lvl 1, difficulty 2, medal 0 gives 9+6+0+1 = 16 and loads "tableau_16".
		Texture2D toReturn = (Texture2D)Resources.Load("tableau_"+((int)lvl *9 + (int)difficulty *3 + (int)medal + 1).ToString("00"));
		
		// Kept so that OnLevelWasLoaded can unload it.
		picturesLoaded.Add(toReturn);
		return toReturn;
	}
	
	public bool isValidCondition(LevelsGallery lvl, ScoreManager.Medal medal, GameManager.Difficulty difficulty)
	{
		return template[(int)lvl, (int)difficulty, (int)medal] == 1;
	}
	
	public void firstTimeTemplate()
	{
		template = new int[sizeLevel, sizeDifficulty, sizeMedal];
		for(int i = 0 ; i < sizeLevel ; i++)
		{
			for(int j = 0 ; j < sizeDifficulty; j++)
			{
				for(int k = 0 ; k < sizeMedal; k++)
				{
					template[i,j,k]=0;	
				}
			}
		}
	}
	
	/// <summary>
	/// Expects exactly sizeLevel*sizeDifficulty*sizeMedal integers, in the order templateToString
	/// writes them; too few entries make the dim indexing throw, and a non-numeric entry makes
	/// int.Parse throw.
	/// </summary>
	public void stringToTemplate(string s)
	{
		string[] dim = s.Split(',');
		
		firstTimeTemplate();
		
		int dimNumber = 0;
		for(int i = 0 ; i < sizeLevel ; i++)
		{
			for(int j = 0 ; j < sizeDifficulty; j++)
			{
				for(int k = 0 ; k < sizeMedal; k++)
				{
					template[i,j,k]=int.Parse(dim[dimNumber]);
					dimNumber++;
				}
			}
		}
		Debug.Log("template loaded");
	}
	
	public string templateToString()
	{
		string toReturn = string.Empty;
		// Entries go level by level, then difficulty, then medal, so entry (i,j,k) sits at
		// position (i*sizeDifficulty + j)*sizeMedal + k; every entry except the last is followed
		// by a comma.
		for(int i = 0 ; i < sizeLevel ; i++)
		{
			for(int j = 0 ; j < sizeDifficulty ; j++)
			{
				for(int k = 0 ; k < sizeMedal ; k++)
				{
					toReturn+=""+template[i,j,k];
					if(i!=sizeLevel-1 || j!=sizeDifficulty-1 || k!=sizeMedal-1)
					{
						toReturn+=",";
					}
				}
			}
		}
		Debug.Log("template saved : "+toReturn);
		return toReturn;
	}
	
	public void save()
	{
		PlayerPrefs.SetString("gallery",templateToString());
	}
	
	public void load()
	{
		if(PlayerPrefs.HasKey("gallery"))
		{
			stringToTemplate(PlayerPrefs.GetString("gallery"));
		}
		else
		{
			firstTimeTemplate();
			save();
		}
	}
}
