/*
 * When the editor loads scripts, gives the first runtime script named like CollisionCamera an
 * execution order of 1100.
 */
using MivoDor.Behaviours;
using UnityEditor;
using UnityEngine;

[InitializeOnLoad]
public class ORKScriptExecutionOrderHelper : Editor
{
	static ORKScriptExecutionOrderHelper()
	{
		string name = typeof(CollisionCamera).Name;
		MonoScript[] allRuntimeMonoScripts = MonoImporter.GetAllRuntimeMonoScripts();
		int num = 0;
		for (int i = 0; i < allRuntimeMonoScripts.Length; i++)
		{
			if (num >= 1)
			{
				break;
			}
			if (allRuntimeMonoScripts[i].name == name)
			{
				// The order is set only while it is still the default 0, so a value chosen by hand
				// is kept.
				if (MonoImporter.GetExecutionOrder(allRuntimeMonoScripts[i]) == 0)
				{
					MonoImporter.SetExecutionOrder(allRuntimeMonoScripts[i], 1100);
				}
				num++;
			}
		}
	}
}
