/*
 * Serializable holders for skill names, descriptions and icons, with a variant for each language;
 * SkillInfos.Init copies the Chinese variant into its main fields.
 */
using System.Collections.Generic;
using System;
using UnityEngine;


[Serializable]
public class InfoLocalizations{
	public SystemLanguage language;
	public string name;
	public string info;
}

[Serializable]
public class SkillInfos{


	public string skillName;
	public string SkillInfo;
	public Sprite icon;
	public List<SkillLocalizations> localizations;

	public void Init(){
		// The last Chinese entry wins. With no Chinese entry, skillName and SkillInfo keep their
		// values, and a null list throws.
		for(int i = 0;i < localizations.Count;i++){
			if(localizations[i].language == SystemLanguage.Chinese){
				skillName = localizations[i].skillName;
				SkillInfo = localizations[i].Skillinfo;
			}
		}
	}
}
[Serializable]
public class SkillLocalizations{
	public string skillName;
	public string Skillinfo;
	public SystemLanguage language;

}
