using System;

namespace MivoDor
{
	/// <summary>
	/// Contains the settings for status requirements templates.
	/// </summary>
	public class StatusRequirementTemplatesSettings : BaseSettings
	{
		[ORKEditorInfo(hide=true)]
		public StatusRequirementTemplate[] data;

		/// <summary>
		/// Index 0 is always a "None" template created before loading, so Get can fall back to it
		/// for any index that is out of range.
		/// </summary>
		public StatusRequirementTemplatesSettings(ORKProjectAsset project)
		{
			//create an empty template at 0
			this.data = new StatusRequirementTemplate[]
				{
					new StatusRequirementTemplate("None")
				};

			//load project if available
			this.LoadProject(project);

			//set real ids to templates
			this.SetRealIDs(this.data);
		}

		/// <summary>
		/// Real IDs must be reassigned after any change that shifts positions, because template IDs
		/// depend on their place in the array.
		/// </summary>
		public override void SetRealIDs()
		{
			this.SetRealIDs(this.data);
		}

		public override string FILENAME
		{
			get
			{
				return "statusRequirementTemplates";
			}
		}

		//######################################## INDEX ########################################
		/// <summary>
		/// Returns the name of the template with the index.
		/// </summary>
		/// <returns>The name.</returns>
		/// <param name="index">Index</param>
		public override string GetName(int index)
		{
			if(index >= 0 && index < this.data.Length)
			{
				return this.data[index].name;
			}
			else
			{
				// Invalid indices return a readable placeholder instead of throwing, so editor
				// lists can show dangling references.
				return "StatusRequirementTemplate(" + index + ") not found";
			}
		}
		
		/// <summary>
		/// Returns all template names.
		/// </summary>
		/// <returns>Template list.</returns>
		/// <param name="addIndex">Adds the index to the name.</param>
		public override string[] GetNames(bool addIndex)
		{
			string[] tmps = new string[this.data.Length];
			for(int i = 0; i < tmps.Length; i++)
			{
				if(addIndex)
				{
					tmps[i] = i + ": " + this.data[i].name;
				}
				else
				{
					tmps[i] = this.data[i].name;
				}
			}
			return tmps;
		}
		
		//######################################## COUNT ########################################
		/// <summary>
		/// Returns the number of templates.
		/// </summary>
		/// <value>The count.</value>
		public override int Count
		{
			get
			{
				return this.data.Length;
			}
		}
		
		//######################################## ADD ########################################
		/// <summary>
		/// Adds a new status requirement template.
		/// </summary>
		/// <returns>The index of the new template.</returns>
		public override int Add()
		{
			//add new
			ArrayHelper.Add(ref this.data, new StatusRequirementTemplate("New"));
			
			//added
			DataHelper.Added(ORKDataType.StatusRequirementTemplate);
			
			// New templates are always appended, so the new index is the last one and existing
			// indices stay unchanged.
			return this.data.Length - 1;
		}
		
		
		//######################################## COPY ########################################
		/// <summary>
		/// Copies the template at index.
		/// </summary>
		/// <returns>The index of the copied template.</returns>
		/// <param name="index">Index.</param>
		public override int Copy(int index)
		{
			ArrayHelper.Add(ref this.data, this.GetCopy(index));

			//added
			DataHelper.Added(ORKDataType.StatusRequirementTemplate);
			
			return this.data.Length - 1;
		}
		
		public StatusRequirementTemplate GetCopy(int index)
		{
			// An invalid index yields a fresh default template, not an exception, so Copy still
			// appends an entry.
			StatusRequirementTemplate vct = new StatusRequirementTemplate();
			if(index >= 0 && index < this.data.Length)
			{
				vct.SetData(this.data[index].GetData());
			}
			return vct;
		}
		
		
		//######################################## REMOVE ########################################
		/// <summary>
		/// Removes the template with the given index.
		/// </summary>
		/// <param name="index">Index.</param>
		public override void Remove(int index)
		{
			//remove
			ArrayHelper.RemoveAt(ref this.data, index);
			
			//removed
			DataHelper.Removed(ORKDataType.StatusRequirementTemplate, index);
		}
		
		//######################################## GET ########################################
		/// <summary>
		/// Returns the template at index. (Not a copy!)
		/// </summary>
		/// <returns>Returns the template or the first template if not found.</returns>
		/// <param name="index">Index.</param>
		public StatusRequirementTemplate Get(int index)
		{
			if(index >= 0 && index < this.Count)
			{
				return this.data[index];
			}
			// An out-of-range index returns the shared "None" template, which assumes index 0 has
			// not been removed.
			return this.data[0];
		}
		
		
		//######################################## MOVE ########################################
		/// <summary>
		/// Changes the position of an template in the list.
		/// </summary>
		/// <param name="index">Index of the template.</param>
		/// <param name="down">Moves down if true, else moves up.</param>
		public override void Move(int index, bool down)
		{
			if(down)
			{
				ArrayHelper.MoveDown(ref this.data, index);
			}
			else
			{
				ArrayHelper.MoveUp(ref this.data, index);
			}
			
			//moved
			DataHelper.Moved(ORKDataType.StatusRequirementTemplate, down, index);
		}
	}
}
