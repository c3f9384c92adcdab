using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.IO;

	[XmlRoot("SaveData")]
	public class SaveProgress
	{
		private List <int> levels;
		private List <int> collectables;
		public List <int> Levels
		{
			get{return levels;}
			set{ levels = value;}

		}
	public List <int> Collectables
	{
		get{return collectables;}
		set{ collectables = value;}
	}
		public void Save(string path)
		{
		
		
			StreamWriter writer = null;
			XmlSerializer serializer = new XmlSerializer(typeof(SaveProgress)); 
			// CreateText replaces any existing content, and the writer is closed once
			// serialization finishes.
			writer = File.CreateText(path);
			serializer.Serialize(writer, this);
			writer.Close();
	

		}
		public static SaveProgress Load(string path)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(SaveProgress)); 
			using(Stream stream = new FileStream(path, FileMode.Open)) 
			{ 	
				return serializer.Deserialize(stream) as SaveProgress; 		
			} 
		
		}
	public static SaveProgress LoadFromText(string text)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(SaveProgress));
		return serializer.Deserialize(new StringReader(text)) as SaveProgress;
	}
	}
