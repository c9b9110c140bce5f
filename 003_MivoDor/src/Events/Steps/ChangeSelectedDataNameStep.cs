/*
 * Three event steps that work on selected data stored in an event under a key. The rename and
 * re-describe steps collect every IRenameable reachable from the selected handlers, build one
 * text, and write it to each of them. The store step takes the first IContentSimple it finds,
 * expands text codes from its name, short name, description and type, and writes the result into a
 * string variable. Each step's SetData loads its base settings first and then reads extra entries
 * that sit beside them in the same data object. Every Execute ends by calling StepFinished, so the
 * event always moves on to a following step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MivoDor;
using MivoDor.Behaviours;

namespace MivoDor.Events.Steps
{
	/// <summary>
	/// Change Selected Data Name.
	/// </summary>
	[ORKEditorHelp("Change Selected Data Name", "Changes or resets the name of selected data.\n" +
	              "This can be used to change the name of combatants, abilities, items, equipment " +
	              "or other shortcuts stored in selected data.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Event/Selected Data")]
	public class ChangeSelectedDataNameStep : BaseEventStep
	{
		/// <summary>
		/// The variable origin used for the variable text codes.
		/// </summary>
		[ORKEditorLayout("setVariableTextCodes", true, endCheckGroup=true, autoInit=true)]
		public EventVariableOrigin variableOrigin;
		
		/// <summary>
		/// The selected data.
		/// </summary>
		public EventSelectedData selectedData = new EventSelectedData();
		
		/// <summary>
		/// Should the name be reset?
		/// </summary>
		[ORKEditorHelp("Reset Name", "Resets the name to the original name.\n" +
		              "Setting the name to an empty text (without any spaces) will also reset the name.", "")]
		[ORKEditorInfo(separator=true, labelText="Name")]
		public bool reset = false;
		
		/// <summary>
		/// Should a different text be used for each language?
		/// </summary>
		[ORKEditorHelp("Use Language", "Use a different text depending on the game's language.", "")]
		[ORKEditorLayout("reset", false)]
		public bool useLanguage = false;
		
		/// <summary>
		/// The name
		/// </summary>
		[ORKEditorInfo(label=new string[]{"%n = current name", "% = level (ability, equipment)"})]
		[ORKEditorLayout("useLanguage", false)]
		public EventString name = new EventString();
		
		/// <summary>
		/// The name used fo languages.
		/// </summary>
		[ORKEditorHelp("Text", "The text that will be used as name", "")]
		[ORKEditorInfo(isTextArea=true, textAreaType=1,
		               label=new string[]{"%n = current name", "% = level (ability, equipment)"})]
		[ORKEditorArray(ORKDataType.Language, foldout=true, languageFoldout=true)]
		[ORKEditorLayout(elseCheckGroup=true, endCheckGroup=true, endGroups=2)]
		public string[] languageName = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");
		
		/// <summary>
		/// Set variable text codes to values.
		/// </summary>
        [ORKEditorHelp("Set Variable Text Codes", "Replace the used variable text codes by the actual " +
		              "variable values.\nIf disabled, only the text codes will be used, using " +
		              "whatever (global) variable value is set at the time the name is used.", "")]
		[ORKEditorInfo(separator=true, labelText="Variable Settings")]
		public bool setVariableTextCodes = false;
		
		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			// The base call must run first because the later branch overwrites only the selected
			// data key, leaving everything the base loaded in place.
			base.SetData(data);
			// The key's settings sit in their own "selectedKey" sub-object; when that entry is
			// absent, the key keeps whatever the base load or its field initialiser gave it.
			if(data.Contains<DataObject>("selectedKey"))
			{
				this.selectedData.key.SetData(data.GetFile("selectedKey"));
			}
		}
		
		/// <summary>
		/// Execute step.
		/// </summary>
		/// <param name="baseEvent">Event.</param>
		public override void Execute (BaseEvent baseEvent)
		{
			// Targets are gathered first so that the same text, built once below, goes to all of
			// them.
			List<IRenameable> list = new List<IRenameable>();
			// Each handler may be null, and a handler may hold several shortcuts under the key;
			// SelectedDataHelper adds only those that implement IRenameable to the shared list.
			List<SelectedDataHandler> selected = this.selectedData.Get(baseEvent);
			for(int n = 0; n < selected.Count; ++n)
			{
				if(selected[n] != null)
				{
					SelectedDataHelper.Get<IRenameable>(selected[n].Get(this.selectedData.key.GetValue(baseEvent)),
					                                    ref list);
				}
			}
			
			// A reset passes an empty string to every target. With useLanguage, the text is taken
			// by the current game language index from languageName, which is sized to the language
			// count when the step is created.
			string value = (this.reset ? "" :
				(this.useLanguage ? this.languageName[ORK.Game.Language] : 
				 this.name.GetValue(baseEvent)));
			
			// Variable codes are replaced only when a real text is used, so a reset always stays
			// an empty string.
			if(!reset && setVariableTextCodes)
			{
				// The values are read from the first origin that variableOrigin returns for this
				// event, at the moment the step runs.
				TextHelper.ReplaceVariables(ref value, this.variableOrigin.GetFirst(baseEvent));
			}
			
			// Null entries are skipped. An empty list, for example when no handler holds
			// renameable data, changes nothing, and the step still finishes.
			for(int n = 0; n < list.Count; ++n)
			{
				if(list[n] != null)
				{
					list[n].RenameableName = value;
				}
			}
			// There is no fail branch, so the event continues to next whether or not anything was
			// renamed.
			baseEvent.StepFinished(this.next);
		}
		
		/// <summary>
		/// Gets the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			// The editor summary uses the first language's text, index 0, to stand for the whole
			// array.
			return this.selectedData.GetInfoText() + ": " + (this.reset ? "Reset" :
				(this.useLanguage ? this.languageName[0] : this.name.GetInfoText()));
		}
	}
	
	/// <summary>
	/// Change Selected Data Description.
	/// </summary>
	[ORKEditorHelp("Change Selected Data Description", "Changes or resets the description of selected data.\n" +
	              "This can be used to change the description of combatants, abilities, items, equipment " +
	              "or other shortcuts stored in selected data.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Event/Selected Data")]
	public class ChangeSelectedDataDescriptionStep : BaseEventStep
	{
		/// <summary>
		/// The variable origin used for the variable text codes.
		/// </summary>
		[ORKEditorLayout("setVariableTextCodes", true, endCheckGroup=true, autoInit=true)]
		public EventVariableOrigin variableOrigin;
		
		/// <summary>
		/// The selected data.
		/// </summary>
		public EventSelectedData selectedData = new EventSelectedData();
		
		/// <summary>
		/// Should the description be reset?
		/// </summary>
		[ORKEditorHelp("Reset Description", "Resets the description to the original description.\n" +
		              "Setting the description to an empty text (without any spaces) " +
		              			"will also reset the description.", "")]
		[ORKEditorInfo(separator=true, labelText="Description")]
		public bool reset = false;
		
		/// <summary>
		/// Should a different text be used for each language?
		/// </summary>
		[ORKEditorHelp("Use Language", "Use a different text depending on the game's language.", "")]
		[ORKEditorLayout("reset", false)]
		public bool useLanguage = false;
		
		/// <summary>
		/// The description.
		/// </summary>
		[ORKEditorInfo(label=new string[]{"%d = current description", "% = level (ability, equipment)"})]
		[ORKEditorLayout("useLanguage", false)]
		public EventString description = new EventString();
		
		/// <summary>
		/// The description used for languages.
		/// </summary>
		[ORKEditorHelp("Text", "The text that will be used as description", "")]
		[ORKEditorInfo(isTextArea=true, textAreaType=1,
		               label=new string[]{"%d = current description", "% = level (ability, equipment)"})]
		[ORKEditorArray(ORKDataType.Language, foldout=true, languageFoldout=true)]
		[ORKEditorLayout(elseCheckGroup=true, endCheckGroup=true, endGroups=2)]
		public string[] languageDescription = ArrayHelper.CreateArray<string>(ORK.Languages.Count, "");
		
		/// <summary>
		/// Set variable text codes to values.
		/// </summary>
        [ORKEditorHelp("Set Variable Text Codes", "Replace the used variable text codes by the actual " +
		              "variable values.\nIf disabled, only the text codes will be used, using " +
		              "whatever (global) variable value is set at the time the description is used.", "")]
		[ORKEditorInfo(separator=true, labelText="Variable Settings")]
		public bool setVariableTextCodes = false;
		
		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			// The same loading order as the name step applies: base settings first, then the
			// separately stored key.
			base.SetData(data);
			if(data.Contains<DataObject>("selectedKey"))
			{
				this.selectedData.key.SetData(data.GetFile("selectedKey"));
			}
		}
		
		/// <summary>
		/// Execute step.
		/// </summary>
		/// <param name="baseEvent">Event.</param>
		public override void Execute (BaseEvent baseEvent)
		{
			// The same gathering as the name step is used, because descriptions are set through
			// the IRenameable interface too.
			List<IRenameable> list = new List<IRenameable>();
			List<SelectedDataHandler> selected = this.selectedData.Get(baseEvent);
			for(int n = 0; n < selected.Count; ++n)
			{
				if(selected[n] != null)
				{
					SelectedDataHelper.Get<IRenameable>(selected[n].Get(this.selectedData.key.GetValue(baseEvent)),
					                                    ref list);
				}
			}
			
			// An empty string is passed on reset. Otherwise the current language's entry is used,
			// or the event string evaluated for this event.
			string value = (this.reset ? "" :
			                (this.useLanguage ? this.languageDescription[ORK.Game.Language] : 
			                 this.description.GetValue(baseEvent)));
			
			// The check uses the reset field rather than the value, so a text that is empty but
			// not marked as a reset still reaches the variable replacement.
			if(!reset && setVariableTextCodes)
			{
				TextHelper.ReplaceVariables(ref value, this.variableOrigin.GetFirst(baseEvent));
			}
			
			for(int n = 0; n < list.Count; ++n)
			{
				if(list[n] != null)
				{
					// Each target gets the identical string; nothing is copied or adjusted per
					// target.
					list[n].RenameableDescription = value;
				}
			}
			baseEvent.StepFinished(this.next);
		}
		
		/// <summary>
		/// Gets the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			return this.selectedData.GetInfoText() + ": " + (this.reset ? "Reset" : 
				(this.useLanguage ? this.languageDescription[0] : this.description.GetInfoText()));
		}
	}
	
	/// <summary>
	/// Store Selected Data Content.
	/// </summary>
	[ORKEditorHelp("Store Selected Data Content", "Stores content information of selected data " +
	              "into a string game variable.\n" +
	              "Uses text codes to select which information is stored, " +
	              "e.g. name (%n), description (%d) or type name (%tn)." +
	              "This can be used to store the name of combatants, abilities, items, equipment " +
	              "or other shortcuts stored in selected data.", "")]
	[ORKEventStep(typeof(BaseEvent))]
	[ORKNodeInfo("Event/Selected Data")]
	public class StoreSelectedDataContentStep : BaseEventCheckStep
	{
		/// <summary>
		/// The text.
		/// </summary>
		[ORKEditorHelp("Content Text", "Define the content that will be stored using text codes.", "")]
		[ORKEditorInfo(expandWidth=true, label=new string[]{"%n = name, %sn = short name, %d = description",
			"%tn = type name, %tsn = type short name, %td = type description"})]
		public string text = "%n";
		
		/// <summary>
		/// The selected data.
		/// </summary>
		[ORKEditorInfo(separator=true)]
		public EventSelectedData selectedData = new EventSelectedData();
		
		/// <summary>
		/// The origin variable.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Variable Settings")]
		public EventVariableOrigin variableOrigin = new EventVariableOrigin();
		
		/// <summary>
		/// The variable key.
		/// </summary>
		[ORKEditorInfo(separator=true, labelText="Variable Key")]
		public EventString key = new EventString();

		/// <summary>
		/// Sets the data.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			// Base settings load first. The branches below then rebuild parts of variableOrigin
			// from entries stored directly in this step's data.
			base.SetData(data);
			// The "origin" integer sits in the step's own data, so variableOrigin reads its
			// settings from that same object instead of from a sub-object.
			if(data.Contains<int>("origin"))
			{
				this.variableOrigin.SetData(data);
				if(VariableOrigin.Selected == this.variableOrigin.origin)
				{
					// A Selected origin gets a fresh EventSelectedData whose key is read from
					// "variableSelectedKey", separate from this step's own selectedKey.
					this.variableOrigin.selectedData = new EventSelectedData();
					this.variableOrigin.selectedData.key.SetData(data.GetFile("variableSelectedKey"));
				}
				else if(VariableOrigin.Object == this.variableOrigin.origin && 
				        this.variableOrigin.useObject)
				{
					// The object setting is rebuilt only when the origin is Object and useObject
					// is on; in every other case fromObject keeps its current value.
					this.variableOrigin.fromObject = new EventObjectSetting();
					this.variableOrigin.fromObject.SetData(data.GetFile("variableObject"));
				}
			}
			// A stored true for "useShortName" turns the content text into "%sn". A false value
			// leaves text as loaded, which defaults to "%n".
			if(data.Contains<bool>("useShortName"))
			{
				// changed from bool to text string
				bool useShortName = false;
				data.Get("useShortName", ref useShortName);
				if(useShortName)
				{
					this.text = "%sn";
				}
			}
			if(data.Contains<DataObject>("selectedKey"))
			{
				this.selectedData.key.SetData(data.GetFile("selectedKey"));
			}
		}
		
		/// <summary>
		/// Execute step.
		/// </summary>
		/// <param name="baseEvent">Event.</param>
		public override void Execute (BaseEvent baseEvent)
		{
			// Success depends only on finding content. An empty selection, or one with no
			// IContentSimple, sends the event to nextFail and writes no variable.
			bool success = false;
			
			IContentSimple content = null;
			List<SelectedDataHandler> selected = this.selectedData.Get(baseEvent);
			for(int n = 0; n < selected.Count; ++n)
			{
				if(selected[n] != null)
				{
					// The search stops at the first handler that yields content, so later handlers
					// are never checked even if they also hold content.
					content = SelectedDataHelper.GetFirst<IContentSimple>(selected[n].Get(this.selectedData.key.GetValue(baseEvent)));
					if(content != null) break;
				}
			}
			
			if(content != null)
			{
				success = true;
				// The variable key is evaluated when the step runs, and the expanded text is
				// stored as a string through variableOrigin.
				this.variableOrigin.SetString(baseEvent, this.key.GetValue(baseEvent), this.GetContent(content));
			}
			
			if(success)
			{
				// go to next
				baseEvent.StepFinished(this.next);
			}
			else
			{
				// go to fail
				baseEvent.StepFinished(this.nextFail);
			}
		}

		/// <summary>
		/// Gets the content.
		/// </summary>
		/// <returns>The content.</returns>
		/// <param name="content">Content.</param>
		private string GetContent(IContentSimple content)
		{
			// Type codes can only be filled when the content also implements IContent; for other
			// content typeContent stays null, and the %tn, %tsn and %td codes become empty
			// strings.
			IContentSimple typeContent = content is IContent ? ((IContent)content).GetTypeContent() : null;
			// The codes are replaced one after another, so text inserted by one replacement is
			// scanned by the later ones. For example, "%n (%tn)" on content named Potion with type
			// Healing gives "Potion (Healing)", and on content without type data gives "Potion
			// ()".
			return this.text.Replace("%n", content.GetName())
				.Replace("%sn", content.GetShortName()).Replace("%d", content.GetDescription())
				.Replace("%tn", typeContent != null ? typeContent.GetName() : "")
				.Replace("%tsn", typeContent != null ? typeContent.GetShortName() : "")
				.Replace("%td", typeContent != null ? typeContent.GetDescription() : "");
		}
		
		/// <summary>
		/// Gets the node details.
		/// </summary>
		/// <returns>The node details.</returns>
		public override string GetNodeDetails()
		{
			// The summary shows only where the value is stored, not which codes the text uses.
			return this.variableOrigin.GetInfoText() + ": " + this.key.GetInfoText();
		}
	}
}
