using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;
[XmlRoot("AllLevels")]
public class SaveLevel
{
	/// <summary>
	/// Tiles starts with the grid width and height, followed by one code per tile, as Loader builds
	/// it.
	/// </summary>
	private List <int> tiles;
	private List <int> collectables;
	private List <int> buttons;
	private List <int> buttonsvalues;
	private List <int> targets;
	private List <int> targetsvalues;
	private List <int> teleport;
	private List <int> teleportvalues;
	private List <int> faded;
	public List <int> Tiles
	{
		get{return tiles;}
		set{ tiles = value;}
	}
	public List <int> Collectables
	{
		get{return collectables;}
		set{ collectables = value;}
	}
	public List <int> Buttons
	{
		get{return buttons;}
		set{ buttons = value;}
	}
	public List <int> Buttonsvalues
	{
		get{return buttonsvalues;}
		set{ buttonsvalues = value;}
	}
	public List <int> Targets
	{
		get{return targets;}
		set{ targets = value;}
	}
	public List <int> Targetsvalues
	{
		get{return targetsvalues;}
		set{ targetsvalues = value;}
	}
	public List <int> Teleport
	{
		get{return teleport;}
		set{ teleport = value;}
	}
	public List <int> Teleportvalues
	{
		get{return teleportvalues;}
		set{ teleportvalues = value;}
	}
	public List <int> Faded
	{
		get{return faded;}
		set{ faded = value;}
	}
	public void Save(string path)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(SaveLevel));
		// FileMode.Create makes a new file or truncates an existing one, so each save fully
		// replaces the level file.
		using(Stream stream = new FileStream(path, FileMode.Create)) 
		{ 	
			serializer.Serialize(stream, this); 
		} 
	}
	public static SaveLevel Load(string path) 
	{ 
		XmlSerializer serializer = new XmlSerializer(typeof(SaveLevel)); 
		using(Stream stream = new FileStream(path, FileMode.Open)) 
		{ 	
			return serializer.Deserialize(stream) as SaveLevel; 		
		} 
	
	}
	public static SaveLevel LoadFromText(string text)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(SaveLevel));
		// The StringReader lets XML fetched as text be parsed without a file on disk.
		return serializer.Deserialize(new StringReader(text)) as SaveLevel;
	}
}
