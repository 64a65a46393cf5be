/*
 * Static registry mapping atlas names to paths. registerAtlases starts null, so it must be
 * assigned a dictionary before either method is called.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// TPAtlasesData class contain paths for each managed atlases.
/// </summary>
[ExecuteInEditMode]
public class TPAtlasesData 
{
	public static Dictionary<string, string> registerAtlases = null;
	
	public static void AddAtlasInfo(string atlas, string path)
	{
		// Dictionary.Add throws on a name that is already registered.
		registerAtlases.Add(atlas, path);
	}
	
	public static string getAtlasPath(string AtlasName)
	{
		if(registerAtlases.ContainsKey(AtlasName))
		{
			return registerAtlases[AtlasName];
		}
		
		// Unknown names give an empty string rather than null.
		return string.Empty;
	}
}
