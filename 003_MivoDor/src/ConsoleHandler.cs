using UnityEngine;

using System.Text;
using System.Collections.Generic;

namespace MivoDor
{
	/// <summary>
	/// Manages the console.
	/// </summary>
	public class ConsoleHandler
	{
		private Notify changedHandler;
		/// <summary>
		/// Handler called for any changes, like a new line.
		/// </summary>
		public event Notify Changed {
			add { changedHandler += value; }
			remove { changedHandler -= value; }
		}

		private NotifyIntString lineAddedHandler;
		/// <summary>
		/// Handler called when a line is added to the console.
		/// </summary>
		public event NotifyIntString LineAdded {
			add { lineAddedHandler += value; }
			remove { lineAddedHandler -= value; }
		}

		private bool isCombatantConsole = false;

		private int blocked = 0;

		private List<ConsoleLine> lines = new List<ConsoleLine>();

		private Dictionary<int, int> lineCount = new Dictionary<int, int>();

		private bool isAutoRemoveLines = false;
		private float autoRemoveTime = 0;
		
		/// <summary>
		/// Inits the console.
		/// </summary>
		/// <param name="isCombatantConsole">If set to <c>true</c>, the console is a combatant console.</param>
		public ConsoleHandler(bool isCombatantConsole)
		{
			this.isCombatantConsole = isCombatantConsole;
			this.isAutoRemoveLines = ORK.ConsoleSettings.autoRemoveLines;
		}

		/// <summary>
		/// Clear all Lines.
		/// </summary>
		public void Clear()
		{
			this.lines.Clear();
			
			this.lineCount.Clear();
			
			FireChanged();
		}
		/// <summary>
		/// Clear all Lines of a console type.
		/// </summary>
		/// <param name="typeID">console type ID</param>
		public void Clear(int typeID)
		{
			for(int n=0;n<this.lines.Count;n++)
			{
				if(this.lines[n].typeID == typeID)
				{
					// Step back after removing so the line that moved into this index is still
					// checked.
					this.lines.RemoveAt(n--);
				}
			}
			if(this.lineCount.ContainsKey(typeID))
			{
				// The entry is kept and set to zero, so later adds for this type count up from
				// zero.
				this.lineCount[typeID] = 0;
			}
			
			FireChanged();
		}

		/// <summary>
		/// Fires the changed event.
		/// </summary>
		public void FireChanged()
		{
			if(this.changedHandler != null)
			{
				this.changedHandler();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="MivoDor.ConsoleHandler"/> is blocked.
		/// </summary>
		/// <value><c>true</c> if blocked; otherwise, <c>false</c>.</value>
		public bool Blocked
		{
			get
			{
				// Blocking is a counter, so nested blocks only end once each true is matched by a
				// false. Extra false values stop at zero.
				return this.blocked > 0;
			}
			set
			{
				if(value)
				{
					this.blocked ++;
				}
				else
				{
					this.blocked --;
				}
				if(this.blocked < 0)
				{
					this.blocked = 0;
				}
			}
		}
		/// <summary>
		/// Gets a value indicating whether this <see cref="MivoDor.ConsoleHandler"/> is enabled.
		/// </summary>
		/// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
		public bool Enabled
		{
			get
			{
				return (this.isCombatantConsole || ORK.ConsoleSettings.useConsole) ||
					(Application.isEditor && ORK.ConsoleSettings.unityConsole);
			}
		}

		/// <summary>
		/// Tick this instance.
		/// </summary>
		public void Tick()
		{
			// At most one line is removed per call, the oldest one, and the next removal is
			// scheduled one interval later.
			if(this.isAutoRemoveLines && this.lines.Count > 0 &&
				this.autoRemoveTime < Time.realtimeSinceStartup)
			{
				this.autoRemoveTime = Time.realtimeSinceStartup + ORK.ConsoleSettings.autoRemoveEvery;
				
				// Every stored line was counted in AddLine, so its type always has an entry here.
				this.lineCount[this.lines[0].typeID] --;
				this.lines.RemoveAt(0);
				
				FireChanged();
			}
		}

		/// <summary>
		/// Adds the line.
		/// </summary>
		/// <param name='text'>
		/// The line text.
		/// </param>
		/// <param name='typeID'>
		/// The console type ID.
		/// </param>
		public void AddLine(string text, int typeID)
		{
			// Lines are dropped while the console is blocked or when the text is empty. The checks
			// repeat Enabled, so a line is only handled when the console or the Unity console
			// output is switched on.
			if(!this.Blocked && text != "" && 
				((this.isCombatantConsole || ORK.ConsoleSettings.useConsole) ||
				(Application.isEditor && ORK.ConsoleSettings.unityConsole)))
			{
				// Listeners get the raw text and type ID, before any prefix, suffix or
				// special-code replacement.
				if(this.lineAddedHandler != null)
				{
					lineAddedHandler(typeID, text);
				}
				if(ORK.ConsoleSettings.beforeLineText[ORK.Game.Language] != "")
				{
					text = ORK.ConsoleSettings.beforeLineText[ORK.Game.Language] + text;
				}
				if(ORK.ConsoleSettings.afterLineText[ORK.Game.Language] != "")
				{
					text += ORK.ConsoleSettings.afterLineText[ORK.Game.Language];
				}
				// The type's texts wrap around the global ones. With global "[" and "]" and type
				// "<b>" and "</b>", "hit" becomes "<b>[hit]</b>".
				ConsoleType type = ORK.ConsoleTypes.Get(typeID);
				if(type != null)
				{
					if(type.beforeLineText[ORK.Game.Language] != "")
					{
						text = type.beforeLineText[ORK.Game.Language] + text;
					}
					if(type.afterLineText[ORK.Game.Language] != "")
					{
						text += type.afterLineText[ORK.Game.Language];
					}
				}
				// This runs after all prefixes and suffixes are added, so special codes inside
				// them are replaced too.
				TextHelper.ReplaceSpecials(ref text);
				
				if(this.isCombatantConsole || 
					ORK.ConsoleSettings.useConsole)
				{
					// The removal timer only starts when the list goes from empty to one line.
					// Later adds don't push it back, so the oldest line still goes a full interval
					// after the previous removal.
					if(this.lines.Count == 0 && this.isAutoRemoveLines)
					{
						this.autoRemoveTime = Time.realtimeSinceStartup + ORK.ConsoleSettings.autoRemoveEvery;
					}
					this.lines.Add(new ConsoleLine(text, typeID));
					if(this.lineCount.ContainsKey(typeID))
					{
						this.lineCount[typeID] ++;
					}
					else
					{
						this.lineCount.Add(typeID, 1);
					}
					
					// The cap counts lines per console type, not in total. Going over it removes
					// the oldest line of that type, because the list runs from oldest to newest.
					if(this.lineCount[typeID] > 
						(this.isCombatantConsole ? ORK.ConsoleSettings.maxLinesCombatant : ORK.ConsoleSettings.maxLines))
					{
						for(int n=0; n<this.lines.Count; n++)
						{
							if(typeID == this.lines[n].typeID)
							{
								this.lines.RemoveAt(n);
								this.lineCount[typeID] --;
								break;
							}
						}
					}
					
					FireChanged();
				}
				// Combatant consoles never write to the Unity console. If useConsole is off, a
				// line can be logged here without being stored.
				if(!this.isCombatantConsole && Application.isEditor &&
					ORK.ConsoleSettings.unityConsole)
				{
					Debug.Log(ORK.ConsoleTypes.GetName(typeID)+":\n"+text);
				}
			}
		}

		/// <summary>
		/// Gets all lines as one string.
		/// </summary>
		/// <returns>The string.</returns>
		/// <param name="invert">
		/// If set to <c>true</c> lines are inverted; newest line comes first.
		/// </param>
		public string GetLines(bool invert)
		{
			StringBuilder builder = new StringBuilder();
			List<string> lines = new List<string>();

			int max = this.isCombatantConsole ? ORK.ConsoleSettings.maxLinesCombatant : ORK.ConsoleSettings.maxLines;
			// Lines are collected newest first, up to the same cap used when adding. With A, B, C
			// stored and a cap of 2, the result is C, B.
			for(int n=this.lines.Count-1; n >= 0 && 
				lines.Count < max; n--)
			{
				lines.Add(this.lines[n].text);
			}
			// The collected list is already newest first, so inverting appends it as it is. The
			// other branch walks it backwards to put the oldest line first.
			if(invert)
			{
				for(int n=0; n<lines.Count; n++)
				{
					// The format reset after each line keeps one line's open formatting from
					// running into the next.
					builder.Append(lines
						[n]).Append(TextCode.ResetFormat).Append("\n");
				}
			}
			else
			{
				for(int n=lines.Count-1; n >= 0; n--)
				{
					builder.Append(lines
						[n]).Append(TextCode.ResetFormat).Append("\n");
				}
			}
			return builder.ToString();
		}
		/// <summary>
		/// Gets all lines with the specified console types as one string.
		/// </summary>
		/// <returns>The string.</returns>
		/// <param name="types">Console type IDs.</param>
		/// <param name="invert">
		/// If set to <c>true</c> lines are inverted; newest line comes first.
		/// </param>
		public string GetLines(List<int> types, bool invert)
		{
			StringBuilder builder = new StringBuilder();
			List<string> lines = new List<string>();
			
			int max = this.isCombatantConsole ? 
				ORK.ConsoleSettings.maxLinesCombatant : ORK.ConsoleSettings.maxLines;
			for(int n=this.lines.Count-1; n >= 0 && 
				lines.Count < max; n--)
			{
				if(types.Contains(this.lines[n].typeID))
				{
					lines.Add(this.lines[n].text);
				}
			}
			if(invert)
			{
				for(int n=0; n<lines.Count; n++)
				{
					builder.Append(lines
						[n]).Append(TextCode.ResetFormat).Append("\n");
				}
			}
			else
			{
				for(int n=lines.Count-1; n >= 0; n--)
				{
					builder.Append(lines
						[n]).Append(TextCode.ResetFormat).Append("\n");
				}
			}
			return builder.ToString();
		}
		/// <summary>
		/// Gets all lines with the specified console types as one string.
		/// </summary>
		/// <returns>The string.</returns>
		/// <param name="types">Console type IDs.</param>
		/// <param name="invert">
		/// If set to <c>true</c> lines are inverted; newest line comes first.
		/// </param>
		public string GetLines(int[] types, bool invert)
		{
			StringBuilder builder = new StringBuilder();
			List<string> lines = new List<string>();
			
			int max = this.isCombatantConsole ? 
				ORK.ConsoleSettings.maxLinesCombatant : ORK.ConsoleSettings.maxLines;
			for(int n=this.lines.Count-1; n >= 0 && 
				lines.Count < max; n--)
			{
				for(int i=0; i<types.Length; i++)
				{
					if(types[i] == this.lines[n].typeID)
					{
						lines.Add(this.lines[n].text);
					}
				}
			}
			if(invert)
			{
				for(int n=0; n<lines.Count; n++)
				{
					builder.Append(lines
						[n]).Append(TextCode.ResetFormat).Append("\n");
				}
			}
			else
			{
				for(int n=lines.Count-1; n >= 0; n--)
				{
					builder.Append(lines
						[n]).Append(TextCode.ResetFormat).Append("\n");
				}
			}
			return builder.ToString();
		}
		/// <summary>
		/// Gets all lines with the specified console type as one string.
		/// </summary>
		/// <returns>The string.</returns>
		/// <param name="type">Console type ID.</param>
		/// <param name="invert">
		/// If set to <c>true</c> lines are inverted; newest line comes first.
		/// </param>
		public string GetLines(int type, bool invert)
		{
			StringBuilder builder = new StringBuilder();
			List<string> lines = new List<string>();
			
			int max = this.isCombatantConsole ? 
				ORK.ConsoleSettings.maxLinesCombatant : ORK.ConsoleSettings.maxLines;
			for(int n=this.lines.Count-1; n >= 0 && 
				lines.Count < max; n--)
			{
				if(type == this.lines[n].typeID)
				{
					lines.Add(this.lines[n].text);
				}
			}
			if(invert)
			{
				for(int n=0; n<lines.Count; n++)
				{
					builder.Append(lines
						[n]).Append(TextCode.ResetFormat).Append("\n");
				}
			}
			else
			{
				for(int n=lines.Count-1; n >= 0; n--)
				{
					builder.Append(lines
						[n]).Append(TextCode.ResetFormat).Append("\n");
				}
			}
			return builder.ToString();
		}
	}
}
