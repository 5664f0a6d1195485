/*
 * Turns a tab-separated table into a ConfigData whose costs and gives lists each get one entry per
 * data row under the row's name, so the two lists stay aligned by index. Cells become ints through
 * getInt.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine{
	public class ConfigData
	{
		public ODActionResourcesData costs;
		public ODActionResourcesData gives;
	}
	
	public class ConfigParser : MonoBehaviour {
		public static ConfigData GetConfigData(string input)
		{
			// 数据解析
			List<string> lines = input.Split(new char[] { '\n' }).ToList();
			
			ConfigData configData = new ConfigData ();
			configData.costs = new ODActionResourcesData ();
			configData.costs.actions_resources = new List<ODActionResources> ();			
			configData.gives = new ODActionResourcesData ();
			configData.gives.actions_resources = new List<ODActionResources> ();


			
			// Starts at 1 so the header row is skipped. Rows whose first cell is empty, like the
			// blank piece after a final newline, are skipped too.
			for(int i = 1 ; i < lines.Count ; i ++)
			{
				string line = lines[i];
				List<string> values = line.Split(new char[] { '\t' }).ToList();
				if (String.IsNullOrEmpty(values[0]))
				{
					continue;
				}

				ODActionResources cost = new ODActionResources();
				cost.name = values[0];
				// Columns 1 to 9 fill the cost entry, and columns 10 to 13 fill the gives entry
				// below.
				cost.humorist = getInt(values[1]);
				cost.worker = getInt(values[2]);
				cost.wizard = getInt(values[3]);
				cost.fireman = getInt(values[4]);
				cost.food = getInt(values[5]);
				cost.wood = getInt(values[6]);
				cost.stone = getInt(values[7]);
				cost.gem = getInt(values[8]);
				cost.time = getInt(values[9]);

				configData.costs.actions_resources.Add(cost);

				ODActionResources give = new ODActionResources();
				give.name = values[0];
				give.food = getInt(values[10]);
				give.wood = getInt(values[11]);
				give.stone = getInt(values[12]);
				give.gem = getInt(values[13]);	

				configData.gives.actions_resources.Add(give);
			}		
			return configData;
		}

		static int getInt(string str, int defaultVal = 0)		
		{		
			int num = defaultVal;
			if (!String.IsNullOrEmpty(str))
			{
				// TryParse writes 0 into num when it fails, so defaultVal comes back only for null
				// or empty text: "12" gives 12 and "x" gives 0.
				if (Int32.TryParse(str, out num))
				{}
			}
			return num;
		}
	}
}
