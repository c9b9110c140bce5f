/*
 * Resolves where an event reads and writes variables: the running event's own handler, the global
 * handler, object variables found on scene objects or looked up by an object ID, or handlers
 * reached through the event's selected data. The origin field picks the branch in every method,
 * and for the object case useObject chooses between searching components and combatants from
 * fromObject and looking up one handler by objectID. IsSingle tells a caller whether GetSingle or
 * GetMulti yields the handlers, while GetFirst serves any origin. Clear, ChangeFloat,
 * ChangeVector3 and SetString apply one operation to every handler the origin reaches. fromObject,
 * objectID and selectedData start as null and are used without null checks, so the one the active
 * branch needs must be set beforehand.
 */
using MivoDor;
using MivoDor.Behaviours;
using System.Collections.Generic;
using UnityEngine;

namespace MivoDor.Events
{
	/// <summary>
	/// Event variable origin.
	/// </summary>
	public class EventVariableOrigin : BaseData
	{
		/// <summary>
		/// The variable origin.
		/// </summary>
		[ORKEditorHelp("Variable Origin", "Select the origin of the variables:\n- Local: Local variables are only used in a running event and don't interfere with global variables. The variable will be gone once the event ends.\n- Global: Global variables are persistent and available everywhere, everytime. They can be saved in save games.\n- Object: Object variables are bound to objects in the scene by an object ID. They can be saved in save games.\n- Selected: Variables assigned to selected data of the event.\nIn a battle event, the variables are usually assigned to the ability or item of the action.", "")]
		public VariableOrigin origin = VariableOrigin.Global;
		/// <summary>
		/// The game object(s).
		/// </summary>
		[ORKEditorInfo( labelText="Object")]
		[ORKEditorLayout("useObject", true, autoInit=true)]
		public EventObjectSetting fromObject = null;
		/// <summary>
		/// Use the object of 'fromObject'.
		/// </summary>
		[ORKEditorHelp("Use Object", "Use the 'Object Variables' component of game objects.\nThe changes will be made on every 'Object Variables' component that is found. If no component is found, no variables will be changed.\nIf disabled, you need to define the object ID of the used object variables.", "")]
		[ORKEditorLayout("origin", VariableOrigin.Object)]
		public bool useObject = true;
		/// <summary>
		/// The object id.
		/// </summary>
		[ORKEditorInfo(	labelText="Object ID",
						label=new string[]{"Define the object ID of the object variables.",
								"If the object ID doesn't exist yet, it will be created."})]
		[ORKEditorLayout(autoInit=true,
						elseCheckGroup=true,
						endCheckGroup=true,
						endGroups=2)]
		public EventString objectID = null;
		/// <summary>
		/// The selected data key.
		/// </summary>
		[ORKEditorLayout("origin", VariableOrigin.Selected, endCheckGroup=true, autoInit=true)]
		public EventSelectedData selectedData = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Events.EventVariableOrigin"/> class.
		/// </summary>
		public EventVariableOrigin()
		{
		}

		/// <summary>
		/// Sets the data of the object.
		/// </summary>
		/// <param name="data">Data.</param>
		public override void SetData(DataObject data)
		{
			// Runs before the checks below, which branch on origin and useObject as they stand
			// after the base load.
			base.SetData(data);

			if (VariableOrigin.Selected == this.origin)
			{
				// The selected data key is read as a nested data object stored under
				// "selectedKey". A new EventSelectedData replaces any existing instance, and only
				// its key is loaded from that object.
				if (data.Contains<DataObject>("selectedKey"))
				{
					this.selectedData = new EventSelectedData();
					this.selectedData.key.SetData(data.GetFile("selectedKey"));
				}
			}

			if (VariableOrigin.Object == this.origin && !this.useObject)
			{
				// Only when objectID is stored as a plain string is it wrapped in a new
				// EventString. Otherwise objectID keeps whatever the base load left in it.
				if (data.Contains<string>("objectID"))
				{
					string s = "";
					data.Get("objectID", ref s);
					this.objectID = new EventString(s);
				}
			}
		}

		/// <summary>
		/// Gets the info text.
		/// </summary>
		/// <returns>The info text.</returns>
		public string GetInfoText()
		{
			// The info text is just the enum name, for example "Global" or "Object".
			return this.origin.ToString();
		}

		/// <summary>
		/// Gets a value indicating whether the origin returns only one variable handler.
		/// </summary>
		/// <value><c>true</c> if is single; otherwise, <c>false</c>.</value>
		public bool IsSingle
		{
			get
			{
				// These are exactly the cases GetSingle answers. For example, Object with
				// useObject false gives true, Object with useObject true gives false, and Selected
				// always gives false.
				return VariableOrigin.Local == this.origin || VariableOrigin.Global == this.origin ||
							(VariableOrigin.Object == this.origin && !this.useObject);
			}
		}

		/// <summary>
		/// Gets the handler of this variables origin.
		/// </summary>
		/// <returns>The handler.</returns>
		/// <param name="baseEvent">Base event.</param>
		public VariableHandler GetSingle(BaseEvent baseEvent)
		{
			if (VariableOrigin.Local == this.origin)
			{
				return baseEvent.Variables;
			}
			else if (VariableOrigin.Global == this.origin)
			{
				return ORK.Game.Variables;
			}
			else if (VariableOrigin.Object == this.origin)
			{
				if (!this.useObject)
				{
					// Looks up a single handler by the evaluated object ID, so no scene objects
					// are searched here.
					return ORK.Game.Scene.GetObjectVariables(this.objectID.GetValue(baseEvent));
				}
			}

			// Reached for Selected and for Object with useObject enabled, which are the cases
			// where IsSingle is false; callers should use GetMulti for those.
			return null;
		}

		/// <summary>
		/// Gets the handlers of this variables origin.
		/// </summary>
		/// <returns>The handlers.</returns>
		/// <param name="baseEvent">Base event.</param>
		public List<VariableHandler> GetMulti(BaseEvent baseEvent)
		{
			// Local, Global and Object with an object ID fall through to the null at the end;
			// GetSingle covers those.
			if (VariableOrigin.Object == this.origin)
			{
				if (this.useObject)
				{
					List<VariableHandler> handlers = new List<VariableHandler>();
					// fromObject supplies both the game objects searched here and the combatants
					// added below.
					List<GameObject> go = this.fromObject.GetObject(baseEvent);

					GameObject tgo;
					ObjectVariablesComponent[] opcs;
					VariableHandler handler;
					for (int i = 0; i < go.Count; i++)
					{
						tgo = go[i];
						// Null entries in the object list are skipped rather than failing the
						// whole search.
						if (tgo != null)
						{
							// GetComponentsInChildren includes the object itself as well as its
							// children and, by default, skips inactive ones.
							opcs = tgo.GetComponentsInChildren<ObjectVariablesComponent>();
							for (int j = 0; j < opcs.Length; j++)
							{
								handler = opcs[j].GetHandler();
								// Prevents duplicates when the same component is found from more
								// than one entry. For example, if a parent and its child are both
								// in the list, the child's component is found twice but its
								// handler is added once.
								if (!handlers.Contains(handler))
								{
									handlers.Add(handler);
								}
							}
						}
					}

					// Combatants are added after all game-object handlers, skipping null entries
					// and combatants without variables. They are checked against every entry
					// already in the list.
					List<Combatant> cs = this.fromObject.GetCombatant(baseEvent);
					for (int i = 0; i < cs.Count; i++)
					{
						if (cs[i] != null && cs[i].HasVariables)
						{
							if (!handlers.Contains(cs[i].Variables))
							{
								handlers.Add(cs[i].Variables);
							}
						}
					}

					return handlers;
				}
			}
			else if (VariableOrigin.Selected == this.origin)
			{
				List<VariableHandler> handlers = new List<VariableHandler>();
				// The key is evaluated again for each selected data handler, and the helper
				// appends matching variable handlers into the shared list through ref.
				List<SelectedDataHandler> sdh = this.selectedData.Get(baseEvent);
				for (int i = 0; i < sdh.Count; i++)
				{
					if (sdh[i] != null)
					{
						SelectedDataHelper.GetVariableHandlers(sdh[i].Get(this.selectedData.key.GetValue(baseEvent)), ref handlers);
					}
				}

				return handlers;
			}

			// Null here, not an empty list, so callers must tell "not a multi origin" apart from
			// "nothing found".
			return null;
		}

		/// <summary>
		/// Gets the first handler of this variables origin.
		/// </summary>
		/// <returns>The first handler.</returns>
		/// <param name="baseEvent">Base event.</param>
		public VariableHandler GetFirst(BaseEvent baseEvent)
		{
			// Local and Global resolve the same way as in GetSingle.
			if (VariableOrigin.Local == this.origin)
			{
				return baseEvent.Variables;
			}
			else if (VariableOrigin.Global == this.origin)
			{
				return ORK.Game.Variables;
			}
			else if (VariableOrigin.Object == this.origin)
			{
				if (this.useObject)
				{
					// Returns the handler from the first object, in list order, that has one on
					// itself or its children. Combatants are not consulted here, so when no object
					// has a handler the result is null.
					List<GameObject> go = this.fromObject.GetObject(baseEvent);
					for (int i = 0; i < go.Count; i++)
					{
						if (go[i] != null)
						{
							VariableHandler handler = ObjectVariablesComponent.GetInChildren(go[i]);
							if (handler != null)
							{
								return handler;
							}
						}
					}
				}
				else
				{
					// Same object ID lookup as GetSingle.
					return ORK.Game.Scene.GetObjectVariables(this.objectID.GetValue(baseEvent));
				}
			}
			else if (VariableOrigin.Selected == this.origin)
			{
				// Selected data handlers are tried in order, and the first one whose keyed data
				// yields a variable handler wins.
				List<SelectedDataHandler> sdh = this.selectedData.Get(baseEvent);
				for (int i = 0; i < sdh.Count; i++)
				{
					if (sdh[i] != null)
					{
						VariableHandler handler = SelectedDataHelper.GetFirstVariableHandler(sdh[i].Get(this.selectedData.key.GetValue(baseEvent)));
						if (handler != null)
						{
							return handler;
						}
					}
				}
			}

			// Null when the origin finds no handler at all.
			return null;
		}

		/// <summary>
		/// Clears the variables of this origin.
		/// </summary>
		/// <param name="baseEvent">Base event.</param>
		public void Clear(BaseEvent baseEvent)
		{
			if (VariableOrigin.Local == this.origin)
			{
				// Only this event's variables are cleared; global and object variables stay
				// untouched.
				baseEvent.Variables.Clear();
			}
			else if (VariableOrigin.Global == this.origin)
			{
				// Clears every global variable, not only those this event set.
				ORK.Game.Variables.Clear();
			}
			else if (VariableOrigin.Object == this.origin)
			{
				if (this.useObject)
				{
					List<GameObject> go = this.fromObject.GetObject(baseEvent);
					for (int i = 0; i < go.Count; i++)
					{
						if (go[i] != null)
						{
							// Every object variables component on the object and its children is
							// cleared, one component at a time.
							ObjectVariablesComponent[] pcs = go[i].GetComponentsInChildren<ObjectVariablesComponent>();
							for (int j = 0; j < pcs.Length; j++)
							{
								pcs[j].GetHandler().Clear();
							}
						}
					}
				}
				else
				{
					// Clears the single handler looked up by the evaluated object ID.
					ORK.Game.Scene.GetObjectVariables(this.objectID.GetValue(baseEvent)).Clear();
				}
			}
			else if (VariableOrigin.Selected == this.origin)
			{
				// All handlers are gathered from every selected data entry before any is cleared.
				List<VariableHandler> handlers = new List<VariableHandler>();
				List<SelectedDataHandler> sdh = this.selectedData.Get(baseEvent);
				for (int i = 0; i < sdh.Count; i++)
				{
					if (sdh[i] != null)
					{
						SelectedDataHelper.GetVariableHandlers(sdh[i].Get(this.selectedData.key.GetValue(baseEvent)), ref handlers);
					}
				}

				for (int i = 0; i < handlers.Count; i++)
				{
					handlers[i].Clear();
				}
			}
		}

		/// <summary>
		/// Applies the operation on the float variable.
		/// </summary>
		/// <param name="baseEvent">Base event.</param>
		/// <param name="key">Variable key.</param>
		/// <param name="floatOperator">Float operator.</param>
		/// <param name="value">Value.</param>
		public void ChangeFloat(BaseEvent baseEvent, string key, float value, FormulaOperator floatOperator)
		{
			if (VariableOrigin.Local == this.origin)
			{
				// The operator decides how value combines with the stored float under key. The
				// same dispatch on origin as in Clear follows for the other branches.
				baseEvent.Variables.ChangeFloat(key, value, floatOperator);
			}
			else if (VariableOrigin.Global == this.origin)
			{
				ORK.Game.Variables.ChangeFloat(key, value, floatOperator);
			}
			else if (VariableOrigin.Object == this.origin)
			{
				if (this.useObject)
				{
					List<GameObject> go = this.fromObject.GetObject(baseEvent);
					for (int i = 0; i < go.Count; i++)
					{
						if (go[i] != null)
						{
							// Each component on the object and its children receives the change
							// separately.
							ObjectVariablesComponent[] pcs = go[i].GetComponentsInChildren<ObjectVariablesComponent>();
							for (int j = 0; j < pcs.Length; j++)
							{
								pcs[j].GetHandler().ChangeFloat(key, value, floatOperator);
							}
						}
					}
				}
				else
				{
					// The change goes to the handler found by the evaluated object ID.
					ORK.Game.Scene.GetObjectVariables(this.objectID.GetValue(baseEvent)).ChangeFloat(key, value, floatOperator);
				}
			}
			else if (VariableOrigin.Selected == this.origin)
			{
				// Handlers are gathered from every selected data entry first, then each one gets
				// the same change.
				List<VariableHandler> handlers = new List<VariableHandler>();
				List<SelectedDataHandler> sdh = this.selectedData.Get(baseEvent);
				for (int i = 0; i < sdh.Count; i++)
				{
					if (sdh[i] != null)
					{
						SelectedDataHelper.GetVariableHandlers(sdh[i].Get(this.selectedData.key.GetValue(baseEvent)), ref handlers);
					}
				}
				for (int i = 0; i < handlers.Count; i++)
				{
					handlers[i].ChangeFloat(key, value, floatOperator);
				}
			}
		}

		/// <summary>
		/// Change the variable (vector3) with the specified operation.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		/// <param name="vector3Operator">Vector3 operator.</param>
		/// <param name="normalize">Set to <c>true</c> to normalize.</param>
		public void ChangeVector3(BaseEvent baseEvent, string key, Vector3 value, Vector3Operator vector3Operator, bool normalize)
		{
			if (VariableOrigin.Local == this.origin)
			{
				// normalize is passed unchanged to each handler together with the operator.
				baseEvent.Variables.ChangeVector3(key, value, vector3Operator, normalize);
			}
			else if (VariableOrigin.Global == this.origin)
			{
				ORK.Game.Variables.ChangeVector3(key, value, vector3Operator, normalize);
			}
			else if (VariableOrigin.Object == this.origin)
			{
				if (this.useObject)
				{
					List<GameObject> go = this.fromObject.GetObject(baseEvent);
					for (int i = 0; i < go.Count; i++)
					{
						if (go[i] != null)
						{
							ObjectVariablesComponent[] pcs = go[i].GetComponentsInChildren<ObjectVariablesComponent>();
							for (int j = 0; j < pcs.Length; j++)
							{
								pcs[j].GetHandler().ChangeVector3(key, value, vector3Operator, normalize);
							}
						}
					}
				}
				else
				{
					// The change goes to the handler found by the evaluated object ID.
					ORK.Game.Scene.GetObjectVariables(this.objectID.GetValue(baseEvent)).ChangeVector3(key, value, vector3Operator, normalize);
				}
			}
			else if (VariableOrigin.Selected == this.origin)
			{
				// Handlers are gathered from every selected data entry first, then each one gets
				// the same change.
				List<VariableHandler> handlers = new List<VariableHandler>();
				List<SelectedDataHandler> sdh = this.selectedData.Get(baseEvent);
				for (int i = 0; i < sdh.Count; i++)
				{
					if (sdh[i] != null)
					{
						SelectedDataHelper.GetVariableHandlers(sdh[i].Get(this.selectedData.key.GetValue(baseEvent)), ref handlers);
					}
				}
				for (int i = 0; i < handlers.Count; i++)
				{
					handlers[i].ChangeVector3(key, value, vector3Operator, normalize);
				}
			}
		}

		/// <summary>
		/// Set the specified variable (string) to the specified value.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		public void SetString(BaseEvent baseEvent, string key, string value)
		{

			// Set stores value under key directly, without any operator, for every reached
			// handler.
			if (VariableOrigin.Local == this.origin)
			{
				baseEvent.Variables.Set(key, value);
			}
			else if (VariableOrigin.Global == this.origin)
			{
				ORK.Game.Variables.Set(key, value);
			}
			else if (VariableOrigin.Object == this.origin)
			{
				if (this.useObject)
				{
					List<GameObject> go = this.fromObject.GetObject(baseEvent);
					for (int i = 0; i < go.Count; i++)
					{
						if (go[i] != null)
						{
							// Every object variables component on the object and its children gets
							// the same string.
							ObjectVariablesComponent[] pcs = go[i].GetComponentsInChildren<ObjectVariablesComponent>();
							for (int j = 0; j < pcs.Length; j++)
							{
								pcs[j].GetHandler().Set(key, value);
							}
						}
					}
				}
				else
				{
					ORK.Game.Scene.GetObjectVariables(this.objectID.GetValue(baseEvent)).Set(key, value);
				}
			}
			else if (VariableOrigin.Selected == this.origin)
			{
				// As in the other Selected branches, all handlers are collected before any value
				// is set.
				List<VariableHandler> handlers = new List<VariableHandler>();
				List<SelectedDataHandler> sdh = this.selectedData.Get(baseEvent);
				for (int i = 0; i < sdh.Count; i++)
				{
					if (sdh[i] != null)
					{
						SelectedDataHelper.GetVariableHandlers(sdh[i].Get(this.selectedData.key.GetValue(baseEvent)), ref handlers);
					}
				}
				for (int i = 0; i < handlers.Count; i++)
				{
					handlers[i].Set(key, value);
				}
			}
		}
	}
}
