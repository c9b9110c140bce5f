/*
 * Describes one backup project asset: the constructor records its path, reads a date from its file
 * name and builds a text listing the differences between its data and the current load data.
 */
using UnityEditor;
using UnityEngine;
using System;

namespace MivoDor.Editor
{
	public class BackupInformation
	{
		public string path = "";
		public string date;
		public ORKProjectAsset project;
		public string differences = "";
		public BackupInformation(ORKProjectAsset project)
		{
			this.project = project;
			this.path = AssetDatabase.GetAssetPath(this.project);
			long time = 0;

			// Takes the file name between the last '/' and the last '.' as DateTime ticks, e.g.
			// "Backups/12345.asset" gives 12345; if the bounds fail or parsing fails, time stays
			// 0.
			int end = path.LastIndexOf("/");
			int start = path.LastIndexOf(".");
			if(end >= 0 && end + 1 < path.Length && start >= 0 && start + 1 < path.Length)
			{
				long.TryParse(path.Substring(end + 1,start - end - 1),out time);
			}
			this.date = new DateTime(time).ToString();
			var myData = this.project.GetDataList();
			var loadData = ORK.Data.GetLoadData();
			var differences = ORK.Data.GetFileDifferences(loadData,myData);
			if(differences.Count == 0)
			{
				this.differences = "No differences to latest save.";
			}
			else
			{
				this.differences = "";
				// One difference per line, each followed by a newline.
				foreach(string difference in differences)
				{
					this.differences += difference+"\n";
				}
			}
		}
	}
}
