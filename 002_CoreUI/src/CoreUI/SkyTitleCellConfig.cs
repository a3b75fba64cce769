/*
 * Loads a settings object from the XML file named after the config in the run directory, and
 * writes it back. Read keeps the full path, so Save overwrites the same file. An instance not made
 * by Read has no path set.
 */
using System;
using System.Collections.Generic;
using CoreSYS;

namespace CoreUI
{
	[Serializable]
	public class SkyTitleCellConfig
	{
		public static SkyTitleCellConfig Read(String name)
		{
			String ConfigPath = System.IO.Path.Combine(CoreSYS.OSEnvironment.RunPath, name + ".xml");
			SkyTitleCellConfig xml = CoreSYS.XmlIO<SkyTitleCellConfig>.XmlToObj(ConfigPath);
			xml.ConfigName = ConfigPath;
			return xml;
		}
		
		public List<int> cellWidths;

		String ConfigName;

		public int RowHeadersWidth;

		public void Save()
		{
			XmlIO<SkyTitleCellConfig>.ObjToXml(this, ConfigName);
		}
	}
}
