/*
 * Draws editor GUI for data objects by reading each field's editor attributes through reflection
 * and picking a control from the field's value or declared type. Automate(IBaseData) walks an
 * instance's fields. The FieldInfo overload of Automate handles check groups, foldouts, boxes,
 * labels and callbacks, then calls Field, which reads the value, lets Value draw and edit it, and
 * writes it back. Value recurses into Automate for nested data and into itself for array elements,
 * so nested data is drawn depth first. The BaseEditor's checkGroupStack and foldout calls are
 * shared by all these calls, so groups and foldouts opened by one field can be closed by a later
 * one. The attribute readers at the end build the AttributeHelper bundles the drawing code
 * consumes.
 */
namespace MivoDor.Editor
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Reflection;
	using UnityEngine;
	using UnityEditor;
	using MivoDor;
	using MivoDor.Bonus;

	/// <summary>
	/// Class for automating the fields automatically displayed by the editor system.
	/// </summary>
	public static class EditorAutomation
	{
		/// <summary>
		/// Automates the fields of the instance based on the instance's fields' attributes.
		/// </summary>
		/// <param name="instance">The instance to display the fields for.</param>
		/// <param name="baseEditor">Base editor.</param>
		public static void Automate (IBaseData instance, BaseEditor baseEditor)
		{
			// A null instance draws nothing and leaves the check group stack and foldouts
			// untouched.
			if (instance != null)
			{
				// Language data draws its languageInfo field first with hide ignored, so it sits
				// above the other fields even where its attribute hides it. The loop below visits
				// that field again under its normal rules.
				if (instance is BaseLanguageData)
				{
					Automate("languageInfo", instance, baseEditor, true);
				}
			
				FieldInfo[] fields = ReflectionTypeHandler.Instance.GetFields(instance.GetType());
				// When the dictionary is null or lacks a field's name, null is passed on, and the
				// per-field overload reads that field's attributes itself.
				Dictionary<string, AttributeHelper> attributes = EditorAttributes.GetAttributes(instance.GetType());
				// Every field of this instance is drawn between BeginInstance and EndInstance on
				// the shared stack. Nested data reached through Value makes its own bracketed call
				// inside this one.
				baseEditor.checkGroupStack.BeginInstance();
				for (int n = 0; n < fields.Length; n++)
				{
					if (attributes != null && attributes.ContainsKey(fields[n].Name))
					{
						Automate(fields[n], instance, baseEditor, false, attributes[fields[n].Name]);
					}
					else
					{
						Automate(fields[n], instance, baseEditor, false, null);
					}
				}
				baseEditor.checkGroupStack.EndInstance();
			}
		}
		
		/// <summary>
		/// Automates the field of the instance based on the instance's field's attribute.
		/// </summary>
		/// <param name="name">Name of the field.</param>
		/// <param name="instance">The instance to display the fields for.</param>
		/// <param name="baseEditor">Base editor.</param>
		public static void Automate (string name, IBaseData instance, BaseEditor baseEditor)
		{
			// Passes ignoreHide false, so a field whose info attribute says hide stays hidden.
			Automate (name, instance, baseEditor, false);
		}
		
		/// <summary>
		/// Automates the field of the instance based on the instance's field's attribute.
		/// </summary>
		/// <param name="name">name of the field.</param>
		/// <param name="instance">The instance to display the fields for.</param>
		/// <param name="baseEditor">Base editor.</param>
		/// <param name="ignoreHide">If set to <c>true</c>, the <see cref="MivoDor.Editor.ORKEditorInfoAttribute"/>.hide information attributes is ignored.</param>
		public static void Automate (string name, IBaseData instance, BaseEditor baseEditor, bool ignoreHide)
		{
			if (instance != null)
			{
				// GetField looks the name up on the instance's runtime type. An unknown name draws
				// nothing, and the attributes are read from the field because null is passed.
				FieldInfo fieldInfo = instance.GetType().GetField(name);
				if (fieldInfo != null)
				{
					Automate(fieldInfo, instance, baseEditor, ignoreHide, null);
				}	
			}
		}
		
		/// <summary>
		/// Automates the field based on the given field information.
		/// </summary>
		/// <param name="fieldInfo">Field info.</param>
		/// <param name="instance">Instance of the field's type.</param>
		/// <param name="baseEditor">Base editor.</param>
		public static void Automate (FieldInfo fieldInfo, IBaseData instance, BaseEditor baseEditor)
		{
			Automate(fieldInfo, instance, baseEditor, false, null);
		}
		
		/// <summary>
		/// Automates the field based on the given field information.
		/// </summary>
		/// <param name="fieldInfo">Field info.</param>
		/// <param name="instance">Instance of the field's type.</param>
		/// <param name="baseEditor">Base editor.</param>
		/// <param name="ignoreHide">If set to <c>true</c>, the <see cref="MivoDor.Editor.ORKEditorInfoAttribute"/>.hide information attributes is ignored.</param>
		/// <param name="attributes">Attribute helper with all preset fields of an editor class.</param>
		public static void Automate (FieldInfo fieldInfo, IBaseData instance, BaseEditor baseEditor, 
		                             bool ignoreHide, AttributeHelper attributes)
		{
			// Only the field's checkCallback can set this to false. Then the field's own controls
			// are skipped, but boxes, check groups and foldouts are still opened and closed as
			// usual.
			bool allow = true;
			
			if (attributes == null)
			{
				attributes = EditorAttributes.GetAttribute(fieldInfo, instance.GetType());
			}
			
			// Check group if
			if (attributes.layout.beginCheckGroup)
			{
				// A group's own condition counts only while the enclosing group is visible. With
				// an empty stack or a true top, the condition result is pushed; otherwise false is
				// pushed, so every group nested in a hidden one stays hidden. Example: the
				// enclosing group is false and this condition is true, so false is pushed.
				if (baseEditor.checkGroupStack.Count == 0 || baseEditor.checkGroupStack.Peek())
				{
					baseEditor.checkGroupStack.Push(
						CheckConditions(instance, attributes.layout.checkField, 
						                attributes.layout.fieldValue, attributes.layout.needed
					));
				}
				else
				{
					baseEditor.checkGroupStack.Push(false);
				}
			}
			else if (attributes.layout.beginCheckGroupCallback)
			{
				// Works like the branch above, except that the condition comes from the editor's
				// AutomationCheck for the callback named in checkCallback.
				if (baseEditor.checkGroupStack.Count == 0 || baseEditor.checkGroupStack.Peek())
				{
					baseEditor.checkGroupStack.Push(
						baseEditor.AutomationCheck(attributes.layout.checkCallback)
					);
				}
				else
				{
					baseEditor.checkGroupStack.Push(false);
				}
			}
			
			// Check group else
			if (attributes.layout.elseCheckGroup && baseEditor.checkGroupStack.Count > 0)
			{
				// An else group flips the current group: the top is popped and, when the enclosing
				// group is visible, its negation is pushed. Example: the enclosing group is true
				// and the own condition was false, so the else part gets true. Inside a hidden
				// enclosing group the popped false goes back unchanged. An else with an empty
				// stack is ignored.
				bool peek = baseEditor.checkGroupStack.Pop();
				if (baseEditor.checkGroupStack.Count == 0 || baseEditor.checkGroupStack.Peek())
				{
					baseEditor.checkGroupStack.Push(!peek);
				}
				else
				{
					baseEditor.checkGroupStack.Push(peek);
				}
			}

			// check conditions for foldout end
			bool foldoutEndConditionsFalse = attributes.info.beginFoldout && attributes.info.endFoldout
					&& baseEditor.checkGroupStack.Count > 0 && !baseEditor.checkGroupStack.Peek();
			// foldoutEndConditionsFalse marks a field that both begins and ends foldouts while
			// inside a hidden check group. Its foldouts are not begun here, and the end loop at
			// 351 starts at 1. A field that also ends foldouts and is hidden without ignoreHide
			// begins none either.
			if (!foldoutEndConditionsFalse && attributes.info.beginFoldout && (!attributes.info.endFoldout || !attributes.info.hide || ignoreHide))
			{
				// foldoutText holds triples of title, description and default text, one triple per
				// foldout. Six entries open two foldouts, the second inside the first, each
				// starting in the foldoutDefault state.
				for (int n = 0; n < attributes.info.foldoutText.Length / 3; n++)
				{
					baseEditor.BeginFoldout(attributes.info.foldoutText[n * 3 + 0], 
					                        attributes.info.foldoutText[n * 3 + 1], attributes.info.foldoutText[n * 3 + 2], 
					                        attributes.info.foldoutDefault);
				}
			}
			// This is the visible branch: the stack is empty or its top is true. The else branch
			// below handles fields inside a hidden group.
			if (baseEditor.checkGroupStack.Count == 0 || baseEditor.checkGroupStack.Peek())
			{
				// autoSetup inside
				if (attributes.layout.autoSetup)
				{
					// autoSetup and autoInit exclude each other here. A field with autoSetup hands
					// setup to the instance by field name and never gets the automatic creation
					// below.
					instance.EditorAutoSetup(fieldInfo.Name);
				}
				else
				// autoInit
				if (attributes.layout.autoInit && fieldInfo.GetValue(instance) == null)
				{
					// autoInit creates a value only while the field is null. Arrays get one entry
					// per language when autoLangSize is set, else autoSize entries. Example: with
					// three languages and autoLangSize, an int array field becomes new int[3].
					// int, float and bool arrays are built directly; other element types go
					// through ArrayHelper.CreateArray.
					if (fieldInfo.FieldType.IsArray)
					{
						if (fieldInfo.FieldType.GetElementType().Equals(typeof(int)))
						{
							fieldInfo.SetValue(instance, new int[attributes.layout.autoLangSize ? 
							                   ORK.Languages.Count : attributes.layout.autoSize]);
						}
						else if (fieldInfo.FieldType.GetElementType().Equals(typeof(float)))
						{
							fieldInfo.SetValue(instance, new float[attributes.layout.autoLangSize ? 
							                   ORK.Languages.Count : attributes.layout.autoSize]);
						}
						else if (fieldInfo.FieldType.GetElementType().Equals(typeof(bool)))
						{
							fieldInfo.SetValue(instance, new bool[attributes.layout.autoLangSize ? 
							                   ORK.Languages.Count : attributes.layout.autoSize]);
						}
						else
						{
							// Only when both constructor types and values are given are they
							// passed on for building the elements. If either is null, the element
							// type's plain construction is used.
							if (attributes.layout.constTypes != null && attributes.layout.constValues != null)
							{
								fieldInfo.SetValue(instance, (object[])ArrayHelper.CreateArray(
									attributes.layout.autoLangSize ? 
									ORK.Languages.Count : attributes.layout.autoSize, 
									fieldInfo.FieldType.GetElementType(), fieldInfo.FieldType,
									attributes.layout.constTypes, attributes.layout.constValues)
								);
							}
							else
							{
								fieldInfo.SetValue(instance, (object[])ArrayHelper.CreateArray(
									attributes.layout.autoLangSize ? 
									ORK.Languages.Count : attributes.layout.autoSize, 
									fieldInfo.FieldType.GetElementType(), fieldInfo.FieldType)
								);
							}
						}
					}
					else
					{
						// A non-array field gets one new instance of its declared type. The
						// constructor arguments are used only when both lists are set.
						if (attributes.layout.constTypes != null && attributes.layout.constValues != null)
						{
							fieldInfo.SetValue(instance, ReflectionTypeHandler.Instance.CreateInstance(fieldInfo.FieldType,
								attributes.layout.constTypes, attributes.layout.constValues));
						}
						else
						{
							fieldInfo.SetValue(instance, ReflectionTypeHandler.Instance.CreateInstance(fieldInfo.FieldType));
						}
					}
				}
				// An empty callback name leaves allow true. Otherwise the editor's answer for this
				// callback decides whether the field's controls are drawn.
				if (attributes.layout.checkCallback != "")
				{
					allow = baseEditor.AutomationCheck(attributes.layout.checkCallback);
				}
				// The instance callback runs on every visible pass, before the allow, hide,
				// foldout and search tests. So it fires even for fields whose controls end up not
				// drawn.
				if (attributes.info.instanceCallback != "")
				{
					baseEditor.InstanceCallback(attributes.info.instanceCallback, instance);
				}
				// Begin box
				if (attributes.info.beginBox)
				{
					// The box opens before the visibility tests, and endBox at 321 closes one
					// regardless of them. A box begun by one field can therefore be closed by a
					// later field's endBox, wrapping all fields between.
					EditorGUILayout.BeginVertical(EditorContent.Instance.BoxStyle);
				}
				// A field is drawn only when it is allowed, not hidden (unless ignoreHide), and
				// its foldout is open, and the search also passes. The search passes when
				// searchSettings is empty, or when the declared type is data or a data array, so
				// nested fields get their own test. It also passes when the field name or any of
				// the three help texts contains the search, ignoring case. Example: "speed"
				// matches a field named moveSpeed.
				if (allow)
				if (ignoreHide || !attributes.info.hide)
				if (baseEditor.GetFoldout() && (!(baseEditor.searchSettings != "") ||
				    (typeof(IBaseData).IsAssignableFrom(fieldInfo.FieldType) || typeof(IBaseData[]).IsAssignableFrom(fieldInfo.FieldType) ||
					(fieldInfo.Name.IndexOf(baseEditor.searchSettings, StringComparison.OrdinalIgnoreCase) >= 0) ||
					(attributes.help[0].IndexOf(baseEditor.searchSettings, StringComparison.OrdinalIgnoreCase) >= 0) ||
					(attributes.help[1].IndexOf(baseEditor.searchSettings, StringComparison.OrdinalIgnoreCase) >= 0) ||
					(attributes.help[2].IndexOf(baseEditor.searchSettings, StringComparison.OrdinalIgnoreCase) >= 0))))
				{
					// separator
					if (attributes.info.separator)
					{
						EditorGUILayout.Separator();
					}
					// indent
					if (attributes.info.indent)
					{
						// Indent is raised before the labels and the field and lowered at 315
						// inside the same block, so the caller's indent level is restored.
						EditorGUI.indentLevel++;
					}
					// labelText
					if (attributes.info.labelText != "")
					{
						ORKEditor.BoldLabel(attributes.info.labelText);
					}
					// label
					if (attributes.info.label != null)
					{
						for (int n = 0; n < attributes.info.label.Length; n++)
						{
							ORKEditor.Label(attributes.info.label[n]);
						}
					}
					// warning
					if (attributes.info.warning != "")
					{
						EditorGUILayout.HelpBox(attributes.info.warning, MessageType.Warning);
					}
					// other label
					if (attributes.label != null)
					{
						for (int n = 0; n < attributes.label.Length; n++)
						{
							// Each extra label attribute draws its lines only when it has no
							// condition, or when CheckConditions passes on the instance. Bold
							// flags pair with lines by position, and a missing flag or a null bold
							// array means a plain label. Example: three lines with bold {true}
							// draw the first bold and the others plain.
							if (!attributes.label[n].checkCondition ||
							    CheckConditions(instance, 
							                    attributes.label[n].checkField, attributes.label[n].fieldValue,
							                    attributes.label[n].needed))
							{
								for (int o = 0; o < attributes.label[n].label.Length; o++)
								{
									if (attributes.label[n].bold != null && 
									    o < attributes.label[n].bold.Length && attributes.label[n].bold[o])
									{
										ORKEditor.BoldLabel(attributes.label[n].label[o]);
									}
									else
									{
										ORKEditor.Label(attributes.label[n].label[o]);
									}
								}
							}
						}
					}
					
					// callbackBefore and callbackAfter surround Field, so the editor can draw its
					// own controls directly above and below this field's control, inside its
					// indent.
					if (attributes.info.callbackBefore != "")
					{
						baseEditor.AutomationCallback(attributes.info.callbackBefore);
					}
					Field(fieldInfo, attributes, instance, baseEditor);
					if (attributes.info.callbackAfter != "")
					{
						baseEditor.AutomationCallback(attributes.info.callbackAfter);
					}
					
					// indent
					if (attributes.info.indent)
					{
						EditorGUI.indentLevel--;
					}
				}
				// End box
				if (attributes.info.endBox)
				{
					// endBox closes a box whether or not this field's controls were drawn,
					// matching the begin at 237 under the same visible branch.
					EditorGUILayout.EndVertical();
				}
			}
			else
			{
				// autoInit
				if (attributes.layout.autoInit && fieldInfo.GetValue(instance) != null)
				{
					// Fields inside a hidden check group are reset. An autoInit field holding a
					// value is set back to null, and autoInit builds it again once the group
					// becomes visible. Otherwise a setDefault field receives defaultValue on every
					// pass while hidden.
					fieldInfo.SetValue(instance, null);
				}
				else if (attributes.layout.setDefault)
				{
					fieldInfo.SetValue(instance, attributes.layout.defaultValue);
				}
			}
			
			// endGroups gives how many check groups this field closes; each one pops a value
			// pushed by an earlier field of the instance, the groups of the caller stay open.
			if (attributes.layout.endCheckGroup)
			{
				for (int n = 0; n < attributes.layout.endGroups; n++)
				{
					baseEditor.checkGroupStack.Pop();
				}
			}
			
			
			
			if (attributes.info.endFoldout)
			{
				// endFolds counts the foldouts this field closes, which may include foldouts begun
				// by earlier fields. When this field's own begin was skipped at 155, starting at 1
				// ends one fewer. Example: endFolds 2 with the skip ends one foldout.
				for (int n = foldoutEndConditionsFalse ? 1 : 0; n < attributes.info.endFolds; n++)
				{
					baseEditor.EndFoldout();
				}
			}
		}
		#region Methods
		/// <summary>
		/// Compares each named field of the instance with the value at the same position in
		/// fieldValue. With Needed.One the first match returns true. With Needed.All the first
		/// mismatch, or a name that cannot be read, returns false. Reaching the end returns true
		/// only for All. Example: names {a, b}, values {1, 2}, a = 1, b = 3: One gives true at a,
		/// All gives false at b. An empty list gives true for All and false for One.
		/// </summary>
		public static bool CheckConditions (IBaseData instance, string[] checkField, object[] fieldValue, Needed needed)
		{
			for (int n = 0; n < checkField.Length; n++)
			{
				object v;
				if (ReflectionTypeHandler.GetFieldValue(out v, instance, checkField[n]))
				{
					// A null field value matches only a null expected value. Otherwise boxed
					// Equals decides, so an int 1 does not match a float 1.0.
					if (v == null ? fieldValue[n] == null : v.Equals(fieldValue[n]))
					{
						if (Needed.One == needed)
						{
							return true;
						}
					}
					else 
					if (needed == Needed.All)
					{
						return false;
					}
				}
				else 
				if (needed == Needed.All)
				{
					return false;
				}
			}
			
			return needed == Needed.All;
		}
		
		/// <summary>
		/// Displays the field.
		/// </summary>
		/// <param name="fieldInfo">FieldInfo.</param>
		/// <param name="attributes">Attributes.</param>
		/// <param name="instance">Instance.</param>
		/// <param name="baseEditor">Editor.</param>
		public static void Field (FieldInfo fieldInfo, AttributeHelper attributes, IBaseData instance,
		                          BaseEditor baseEditor)
		{
			// The current value is read, Value may replace it through ref, and it is always
			// written back, even when nothing changed. A struct value thus returns as the edited
			// boxed copy.
			object value = fieldInfo.GetValue(instance);
			Value (ref value, fieldInfo, fieldInfo.FieldType, attributes, attributes.help, instance, baseEditor);
			fieldInfo.SetValue(instance, value);
		}
		
		/// <summary>
		/// Displays the field with the value, field name and field type.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <param name="fieldInfo">Field info.</param>
		/// <param name="type">Type.</param>
		/// <param name="attributes">Attributes.</param>
		/// <param name="baseEditor">Editor.</param>
		public static void Value (ref object value, FieldInfo fieldInfo, Type type, AttributeHelper attributes,
		                          string[] text, IBaseData instance, BaseEditor baseEditor)
		{
			// The first matching test picks the control. The early tests check the runtime value
			// (int, float, bool, string, LayerMask, Enum), so a null reference skips them. The
			// later tests use the type passed in, which for array elements is the element's
			// runtime type.
			if (value is int)
			{
				int intValue = (int)value;
				// popup
				if (attributes.info.isPopup)
				{
					// set the popup type of the field
					ORKDataType popupType = attributes.info.popupType;
					// if a itemFieldName is set
					if (attributes.info.itemFieldName != "")
					{
						// get the reference to the itemFieldName field
						FieldInfo itemType = instance.GetType().GetField(attributes.info.itemFieldName);
						// check whether a reference was found
						if (itemType != null)
						{
							// convert the ItemID into the ItemType
							EnumConverter.Convert(ref popupType, itemType.GetValue(instance));
						}
					}
					// check whether idFieldName is set
					if (attributes.info.idFieldName == "")
					{
						// Without an id field the popup lists every entry of popupType. popupType
						// may first have been converted from the itemFieldName field's value, so
						// the list follows that selection. With idFieldName set, the names are
						// filtered by that field's int value. If that field is missing or not an
						// int, no popup is drawn and the value is kept.
						ORKEditor.Popup(text[0], ref intValue, popupType, text[1], text[2], attributes.info, baseEditor);
					}
					else // show popup list filtered by ID's
					{
						// Get idFieldName field info
						FieldInfo idFieldName = instance.GetType().GetField(attributes.info.idFieldName);
						// check if the field was found
						if (idFieldName != null)
						{
							// get idFieldName instance
							object value2 = idFieldName.GetValue(instance);
							// check if the id instance is an int
							if (value2 is int)
							{
								// set popup list to filter by ids
								ORKEditor.Popup (text[0], ref intValue, ORK.GetNames ( popupType, (int)value2, true), text[1],text[2], 
								                 attributes.info, baseEditor);
							}
						}
					}
				}
				else
				if (attributes.info.isLimitedPopup)
				{
					// A limited popup keeps only those entries of popupType whose itemFieldName
					// value, compared with itemFieldValue, gives fieldCheck. With fieldCheck
					// false, the entries that do not match are kept. list holds each kept entry's
					// index, and nameList holds its name at the same position.
					List<int> list = new List<int>();
					List<string> nameList = new List<string>();
					string[] names = ORK.GetTypedNames(attributes.info.popupType, true);
					
					for (int n = 0; n < names.Length; n++)
					{
						BaseData data = ORK.Get(attributes.info.popupType, n);
						// check item type
						FieldInfo itemInfo = data.GetType().GetField(attributes.info.itemFieldName);
						if (itemInfo.GetValue(data).Equals(attributes.info.itemFieldValue) == attributes.info.fieldCheck)
						{
							list.Add(n);
							nameList.Add(names[n]);
						}
							
					}
					// The stored value is an index into all entries, while the popup works on
					// positions in the filtered list, so the value is converted here. Example:
					// with kept indices {1, 3, 4}, stored 3 becomes position 1. A stored index not
					// found in the list is left unchanged.
					for (int n = 0; n < list.Count; n++)
					{
						if (intValue == list[n])
						{
							intValue = n;
							break;
						}
					}
					
					// if its the EditWindow
					if (baseEditor != null && !baseEditor.isInspector)
					{
						// In the edit window the popup shares a row with an add button and an edit
						// button. The inspector, or a null editor, shows the popup alone.
						EditorGUILayout.BeginHorizontal();
						ORKEditor.Popup(text[0], ref intValue, nameList.ToArray(), text[1],
									text[2], attributes.info, baseEditor);
						
						// add new button
						int lim = global::ORKWindow.Instance().Security.GetLimit(attributes.info.popupType);
						// The add button is disabled once the count of popupType entries reaches
						// the limit reported by the window's Security. Adding appends the new
						// entry's index to list and selects its position, which 522 turns back
						// into that index.
						EditorGUI.BeginDisabledGroup( ORK.Count(attributes.info.popupType) >= lim );
						if (ORKEditor.Button(EditorContent.Instance.PlusIcon))
						{
							list.Add(DataHelper.Add(attributes.info.popupType));
							intValue = list.Count - 1;
						}
						EditorGUI.EndDisabledGroup();

						// edit button
						if (ORKEditor.Button(EditorContent.Instance.EditIcon) && intValue >= 0 && intValue < list.Count)
						{
							// Edit opens the chosen entry in the window by its full index, not by
							// its position in the filtered list.
							global::ORKWindow.Instance().EditSetting(attributes.info.popupType, list[intValue]);
						}
						GUILayout.FlexibleSpace();
						
						EditorGUILayout.EndHorizontal();
					}
					else
					{
						// display popup
						ORKEditor.Popup(text[0], ref intValue, nameList.ToArray(), text[1], 
						                text[2], attributes.info, baseEditor);
					}
					
					// get chosen id
					if (intValue >= 0 && intValue < list.Count)
					{
						// The position is mapped back to an index. A valid position goes through
						// list, any other position falls back to the first kept entry, and an
						// empty list stores -1. Example: position 2 with list {1, 3, 4} stores 4.
						intValue = list[intValue];
					}
					else
					if (list.Count > 0)
					{
						intValue = list[0];
					}
					else
					{
						intValue = -1;
					}
				}
				else
				// tab popups (avatar choices)
				if (attributes.info.isTabPopup)
				{
					// A tab popup takes its names from the editor's popup list for tabPopupID
					// instead of a data type.
					ORKEditor.Popup(text[0], ref intValue, baseEditor.GetPopupList(attributes.info.tabPopupID), 
					                text[1], text[2], attributes.info, baseEditor);
				}
				else
				// layer name popup
				if (attributes.info.isLayerField)
				{
					ORKEditor.LayerField(text[0], ref intValue, text[1], text[2], attributes.info, baseEditor);
				}
				else
				// just display
				{
					ORKEditor.Field(text[0], ref intValue, text[1], text[2], attributes.info, baseEditor);
					
					if (attributes.limit != null)
					{
						// Another int field of the instance bounds this one: it is a minimum when
						// fieldMaxLimit is false and a maximum when true. Example: the other field
						// is 10, fieldMaxLimit is true, and 12 is entered, so 10 is kept. The
						// attribute's own Limit runs afterwards, so its bounds win.
						if (attributes.limit.isLimitByField)
						{
							// get limit field
							FieldInfo limitFieldInfo = instance.GetType().GetField(attributes.limit.limitFieldName);
							// check if it exists
							if (limitFieldInfo != null)
							{
								// get field value
								object value2 = limitFieldInfo.GetValue(instance);
								// check if value2 is int
								if (value2 is int)
								{
									// still can use normal max limit
									if (!attributes.limit.fieldMaxLimit && intValue < (int)value2 ||
									// if max limit is field and field is lower, limit to field value
									    attributes.limit.fieldMaxLimit && intValue > (int)value2)
									{
										intValue = (int)value2;
									}
								}
							}
						}
						
						attributes.limit.Limit(ref intValue);
					}
				}
				
				value = intValue;
			}
			else
			if (value is float)
			{
				// Uses the same limit rule as int, but the bounding field must hold a float; an
				// int field there is ignored.
				float floatValue = (float)value;
				ORKEditor.Field(text[0], ref floatValue, text[1], text[2], attributes.info, baseEditor);
				
				if (attributes.limit != null)
				{
					if (attributes.limit.isLimitByField)
					{
						FieldInfo limitFieldInfo = instance.GetType().GetField(attributes.limit.limitFieldName);
						if (limitFieldInfo != null)
						{
							object value2 = limitFieldInfo.GetValue(instance);
							if (value2 is float)
							{
								if (!attributes.limit.fieldMaxLimit && floatValue < (float)value2 ||
								    attributes.limit.fieldMaxLimit && floatValue > (float)value2)
								{
									floatValue = (float)value2;
								}
							}
						}
					}
					attributes.limit.Limit(ref floatValue);
				}
				
				value = floatValue;
			}
			else
			if (value is bool)
			{
				bool boolValue = (bool)value;
				ORKEditor.Field(text[0], ref boolValue, text[1], text[2], attributes.info, baseEditor);
				value = boolValue;
			}
			else
			if (value is string)
			{
				string stringValue = (string)value;
				// String controls are chosen in a fixed order: text area, variable field, setting
				// popup, and finally a plain text field.
				if (attributes.info.isTextArea)
				{
					baseEditor.TextArea(text[0], ref stringValue, text[1], text[2], attributes.info.textAreaType);
				}
				else
				// string based
				if (attributes.info.isVariableField)
				{
					baseEditor.VariableField(text[0], ref stringValue, text[1], text[2], attributes.info);
				}
				else
				// settings string base popup
				if (attributes.info.settingBaseType != null)
				{
					if (ORKEditor.SettingPopup(text[0], ref stringValue, attributes.info.settingBaseType, text[1], text[2], 
					                      attributes.info, baseEditor))
					{
						// When the popup reports a change and settingAutoSetup names a setup, the
						// new string is written to the field before EditorAutoSetup runs. Field
						// writes value back only after Value returns, so without this the setup
						// would see the old string.
						if (attributes.info.settingAutoSetup != "")
						{
							fieldInfo.SetValue(instance, stringValue);
							instance.EditorAutoSetup(attributes.info.settingAutoSetup);
						}
					}
				}
				else
				{
					ORKEditor.Field(text[0], ref stringValue, text[1], text[2], attributes.info, baseEditor);
				}
				
				value = stringValue;
			}
			else 
			if (value is LayerMask)
			{
				LayerMask mask = (LayerMask) value;
				ORKEditor.LayerMaskField(text[0], ref mask, text[1], text[2], attributes.info, baseEditor);
				value = mask;
			}
			else
			if (value is Enum)
			{
				// The toolbar is used only in the edit window and works on the enum's int value,
				// so value leaves this branch as a boxed int. The inspector and a null editor get
				// the enum popup, which keeps the enum value.
				if (attributes.info.isEnumToolbar && baseEditor != null && !baseEditor.isInspector)
				{
					int enumValue = (int)value;
					ORKEditor.EnumToolbar(text[0], ref enumValue, value.GetType(), text[1], text[2], 
					                      attributes.info, baseEditor);
					value = enumValue;
				}
				else
				{
					ORKEditor.EnumPopup(text[0], ref value, text[1], text[2], attributes.info, baseEditor);
				}
			}
			else 
			if (typeof(AssetSource).IsAssignableFrom(type))
			{
				AssetSource source = (AssetSource)value;
				// An asset source is handed to AssetSourceEditor together with the whole help text
				// array.
				AssetSourceEditor.Edit(ref source, text, baseEditor);
				value = source;
			}
			else
			if (typeof(ApplicationPath).IsAssignableFrom(type))
			{
				ApplicationPath source = (ApplicationPath)value;
				// Title, pathOrigin and path share one row with hide ignored. Automate then runs
				// over the whole instance for its remaining fields, visiting those two fields
				// again under their own attributes.
				EditorGUILayout.BeginHorizontal();
				ORKEditor.Title(text[0], text[1], text[2]);
				
				Automate("pathOrigin", source, baseEditor, true);
				Automate("path", source, baseEditor, true);
				
				GUILayout.FlexibleSpace();
				EditorGUILayout.EndHorizontal();
				Automate(source, baseEditor);
				value = source;
			}
			else
			// attack bonus
			if (typeof(AtkAttrBonus).Equals(type))
			{
				// These bonus and equipment tests use exact type equality, so subclasses of these
				// types fall through to the later tests.
				AtkAttrBonus attr = (AtkAttrBonus)value;
				AtkAttrBonus(ref attr, baseEditor);
				value = attr;
			}
			else
			// defence bonus
			if (typeof(DefAttrBonus).Equals(type))
			{
				DefAttrBonus attr = (DefAttrBonus)value;
				DefAttrBonus(ref attr, baseEditor);
				value = attr;
			}
			else
			// attack startValue
			if (typeof(AtkAttrStartValue).Equals(type))
			{
				AtkAttrStartValue attr = (AtkAttrStartValue)value;
				AtkAttrStartValue(ref attr, baseEditor);
				value = attr;
			}
			else
			// defence startValue
			if (typeof(DefAttrStartValue).Equals(type))
			{
				DefAttrStartValue attr = (DefAttrStartValue)value;
				DefAttrStartValue(ref attr, baseEditor);
				value = attr;
			}
			else
			// AvailableEquipment
			if (typeof(AvailableEquipment).Equals (type))
			{
				AvailableEquipment equip = (AvailableEquipment)value;
				AvailableEquipment(ref equip, baseEditor);
				value = equip;
			}
			else
			// EquipableOn
			if (typeof(EquipableOn).Equals (type))
			{
				EquipableOn equip = (EquipableOn)value;
				EquipableOn(ref equip, baseEditor);
				value = equip;
			}
			else
			// IBaseData
			if (typeof(IBaseData).IsAssignableFrom(type))
			{
				// Nested data is drawn through Automate with its own attributes. A null value
				// draws nothing and stays null, since autoInit applies only to the field holding
				// it.
				if (value != null)
				{
					IBaseData data = (IBaseData)value;
					Automate(data, baseEditor);					
				}
			}
			else 
			if (typeof(Vector2).IsAssignableFrom(type))
			{
				Vector2 vector2 = (Vector2)value;
				ORKEditor.Field(text[0], ref vector2, text[1], text[2], attributes.info, baseEditor);
				value = vector2;
			}
			else 
			if (typeof(Vector3).IsAssignableFrom(type))
			{
				Vector3 vector3 = (Vector3)value;
				ORKEditor.Field(text[0], ref vector3, text[1], text[2], attributes.info, baseEditor);
				value = vector3;
			}
			else 
			if (typeof(Vector4).IsAssignableFrom(type))
			{
				Vector4 vector3 = (Vector4)value;
				ORKEditor.Field(text[0], ref vector3, text[1], text[2], attributes.info, baseEditor);
				value = vector3;
			}
			else 
			if (typeof(Rect).IsAssignableFrom(type))
			{
				Rect rect = (Rect)value;
				ORKEditor.Field(text[0], ref rect, text[1], text[2], attributes.info, baseEditor);
				value = rect;
			}
			else 
			if (typeof(Color).IsAssignableFrom(type))
			{
				Color color = (Color)value;
				ORKEditor.Field(text[0], ref color, text[1], text[2], attributes.info, baseEditor);
				value = color;
			}					
			else 
			if (typeof(RenderTexture).IsAssignableFrom(type))
			{
				// RenderTexture is tested before Texture because it derives from Texture, and the
				// first matching test wins.
				RenderTexture tex = (RenderTexture)value;
				ORKEditor.Field(text[0], ref tex, text[1], text[2], attributes.info, baseEditor);
				value = tex;
			}
			else 
			if (typeof(Texture).IsAssignableFrom(type))
			{
				Texture tex = (Texture)value;
				ORKEditor.Field(text[0], ref tex, text[1], text[2], attributes.info, baseEditor);
				value = tex;
			}
			else 
			if (typeof(AudioClip).IsAssignableFrom(type))
			{
				AudioClip clip = (AudioClip)value;
				ORKEditor.Field(text[0], ref clip, text[1], text[2], attributes.info, baseEditor);
				value = clip;
			}
			else 
			if (typeof(GameObject).IsAssignableFrom(type))
			{
				GameObject go = (GameObject)value;
				ORKEditor.Field(text[0], ref go, text[1], text[2], attributes.info, baseEditor);
				value = go;
			}
			else 
			if (typeof(GUISkin).IsAssignableFrom(type))
			{
				GUISkin skin = (GUISkin)value;
				ORKEditor.Field(text[0], ref skin, text[1], text[2], attributes.info, baseEditor);
				value = skin;
			}
			else 
			if (typeof(Material).IsAssignableFrom(type))
			{
				Material mat = (Material)value;
				ORKEditor.Field(text[0], ref mat, text[1], text[2], attributes.info, baseEditor);
				value = mat;
			}
			else 
			if (typeof(Font).IsAssignableFrom(type))
			{
				Font font = (Font)value;
				ORKEditor.Field(text[0], ref font, text[1], text[2], attributes.info, baseEditor);
				value = font;
			}
			else
			if (typeof(AnimationCurve).IsAssignableFrom(type))
			{
				AnimationCurve curve = (AnimationCurve)value;
				ORKEditor.CurveField(text[0], ref curve, text[1], text[2], attributes.info, baseEditor);
				value = curve;
			}
			else 
			if (typeof(ORKGameEvent).IsAssignableFrom(type))
			{
				ORKGameEvent gameEvent = (ORKGameEvent)value;
				ORKEditor.Field(text[0], ref gameEvent, text[1], text[2], attributes.info, baseEditor);
				value = gameEvent;
			}
			else 
			if (typeof(ORKMoveEvent).IsAssignableFrom(type))
			{
				ORKMoveEvent gameEvent = (ORKMoveEvent)value;
				ORKEditor.Field(text[0], ref gameEvent, text[1], text[2], attributes.info, baseEditor);
				value = gameEvent;
			}
			else 
			if (typeof(ORKBattleEvent).IsAssignableFrom(type))
			{
				ORKBattleEvent gameEvent = (ORKBattleEvent)value;
				ORKEditor.Field(text[0], ref gameEvent, text[1], text[2], attributes.info, baseEditor);
				value = gameEvent;
			}
			else
			if (typeof(ORKBattleStartEvent).IsAssignableFrom(type))
			{
				ORKBattleStartEvent gameEvent = (ORKBattleStartEvent)value;
				ORKEditor.Field(text[0], ref gameEvent, text[1], text[2], attributes.info, baseEditor);
				value = gameEvent;
			}
			else
			if (typeof(ORKBattleEndEvent).IsAssignableFrom(type))
			{
				ORKBattleEndEvent gameEvent = (ORKBattleEndEvent)value;
				ORKEditor.Field(text[0], ref gameEvent, text[1], text[2], attributes.info, baseEditor);
				value = gameEvent;
			}
			else 
			if (typeof(ORKPhaseChangeEvent).IsAssignableFrom(type))
			{
				ORKPhaseChangeEvent gameEvent = (ORKPhaseChangeEvent)value;
				ORKEditor.Field(text[0], ref gameEvent, text[1], text[2], attributes.info, baseEditor);
				value = gameEvent;
			}
			else 
			if (typeof(ORKEventAsset).IsAssignableFrom(type))
			{
				ORKEventAsset scriptAsset = (ORKEventAsset)value;
				ORKEditor.Field(text[0], ref scriptAsset, text[1], text[2], attributes.info, baseEditor);
				value = scriptAsset;
			}
			else 
			if (typeof(UnityEngine.Object).IsAssignableFrom(type))
			{
				// Any other UnityEngine.Object type gets a generic asset field restricted to the
				// declared type.
				UnityEngine.Object obj = (UnityEngine.Object)value;
				ORKEditor.AssetField(text[0], ref obj, type, text[1], text[2], attributes.info, baseEditor);
				value = obj;
			}
			else
			// array
			if (type.IsArray)
			{
				// Arrays of LearnStatusValue get the per-status development view instead of the
				// generic list editor.
				if (type.GetElementType().Equals(typeof(LearnStatusValue)))
				{
					LearnStatusValue[] list = (LearnStatusValue[])value;
					StatusDevelopment(ref list, instance, baseEditor);
					value = list;
				}
				else
				{
					// Generic arrays are edited through an ArrayList copy and converted back at
					// 1222. A null array draws nothing and stays null.
					ArrayList list = null;
					
					if (value != null)
					{
						list = new ArrayList(value as Array);
					}
					
					// check list
					if (list != null)
					{
						// add elements field
						if (attributes.array.isAdd)
						{
							// This add button sits above the elements. A second one at 1210
							// appears only when the list is not empty, so an empty array shows one
							// button. New elements are built from the element type.
							EditorGUILayout.Separator();
							if (ORKEditor.Button(
								new GUIContent(attributes.array.addText[0], EditorContent.Instance.AddIcon), 
								attributes.array.addText[1], attributes.array.addText[2]))
							{
								list.Add(ReflectionTypeHandler.Instance.CreateInstance(type.GetElementType()));
								if (attributes.array.callbackAdd != "")
								{
									baseEditor.AutomationAddCallback(attributes.array.callbackAdd);
								}
							}
						}
						
						// typeNames stays empty unless the array is labeled by data entries, which
						// keeps the n < typeNames.Length test at 1137 false.
						string[] typeNames = new string[0];
						if (attributes.array.isDataArray || attributes.array.isDataLabel)
						{
							typeNames = ORK.GetNames(attributes.array.dataType, false);
						}
						int editLanguage = -1;
						// In the edit window a language array shows a language selector, a popup
						// or a button grid depending on the editor settings. editLanguage becomes
						// the chosen index, and then only that element is drawn, with no foldout
						// and no data label. The inspector, or any other setting, leaves -1, which
						// draws every element.
						if (!baseEditor.isInspector && ORKDataType.Language == attributes.array.dataType)
						{
							if (EditorLanguageSelectionType.Popup == ORK.EditorSettings.languageSelection)
							{
								ORKEditor.NoTitlePopup("Edit Language", ref global::ORKWindow.Instance().editLanguage,
								                       ORK.Languages.GetNames(true), "Select the language you want to edit.", "");
								editLanguage = global::ORKWindow.Instance().editLanguage;
							}
							else if (EditorLanguageSelectionType.ButtonGrid == ORK.EditorSettings.languageSelection)
							{
								EditorGUILayout.BeginHorizontal();
								ORKEditor.SelectionGrid (ref global::ORKWindow.Instance().editLanguage, ORK.Languages.GetNames(false),
								                         ORK.EditorSettings.languageButtonCount);
								GUILayout.FlexibleSpace();
								EditorGUILayout.EndHorizontal();
								editLanguage = global::ORKWindow.Instance().editLanguage;
							}
						}
						// run through elements
						for (int n = 0; n < list.Count; n++)
						{
							bool display = true;
							if (editLanguage >= 0 && editLanguage != n)
							{
								display = false;
							}
							// limit by data
							if (attributes.array.limitDataArray)
							{
								// get the data
								BaseData data = ORK.Get(attributes.array.dataType, n);
								// check if there is a data instance
								if (data != null)
								{
									// get limit field info
									FieldInfo limitField = data.GetType().GetField(attributes.array.limitFieldName);
									// check if there is a limit field info
									if (limitField != null)
									{
										// get limit field value
										object value2 = limitField.GetValue(data);
										// check equals
										bool same = attributes.array.limitValue.Equals(value2);
										// xor check
										if (attributes.array.negateLimit == same)
										{
											// Element n is paired with data entry n of dataType.
											// It is hidden when negateLimit equals same. With
											// negateLimit false, elements whose data field differs
											// from limitValue are hidden; with true, the matching
											// ones are. A missing entry or field keeps the element
											// shown.
											display = false;
										}
									}
								}
							}
							// The per-element check callback receives the index and is asked only
							// while the element is still shown.
							if (display && attributes.array.checkCallback != "")
							{
								if (!baseEditor.AutomationCheck(n, attributes.array.checkCallback))
								{
									display = false;
								}
							}
							if (display)
							{
								object item = list[n];
								// Null elements are skipped entirely: no foldout, no buttons, no
								// default reset.
								if (item != null)
								{
									// Element foldouts are used only when no single language is
									// being edited. The title is the language name, the element
									// type's help title plus index, or the array's foldoutText
									// plus index, for example "Step 2".
									if (attributes.array.foldout && editLanguage < 0)
									{
										if (attributes.array.foldoutText == null)
										{
											if (attributes.array.languageFoldout)
											{
												baseEditor.BeginFoldout(ORK.Languages.GetName(n), "Define the data for this language.", "",
												                         attributes.array.foldoutDefault);
											}
											else
											{
												string[] foldoutText = EditorAttributes.GetTypeHelpText(item.GetType());
												baseEditor.BeginFoldout(foldoutText[0] + " " + n, 
												                         foldoutText[1], foldoutText[2], 
												                         attributes.array.foldoutDefault);
											}
										}
										else
										{
											baseEditor.BeginFoldout(attributes.array.foldoutText[0] + " " + n, 
												                         attributes.array.foldoutText[1], 
												                         attributes.array.foldoutText[2], 
											                         attributes.array.foldoutDefault);
										}
									}
										
									// Controls are drawn only while the current foldout is open.
									// The EndFoldout at 1197 runs either way, under the same
									// condition as the begin.
									if (baseEditor.GetFoldout())
									{
										// enbox
										if (attributes.array.enbox)
										{
											EditorGUILayout.BeginVertical(EditorContent.Instance.BoxStyle);
										}
										// is horizontal
										if (attributes.array.isHorizontal)
										{
											EditorGUILayout.BeginHorizontal();
										}
										
										if (attributes.array.labelText != "")
										{
											ORKEditor.BoldLabel(attributes.array.labelText + " " + n);
										}
										
										
										// remove, copy buttons if is not horizontal
										if ((attributes.array.isCopy || attributes.array.isMove) && !attributes.array.isHorizontal)
										{
											// With copy or move buttons and no horizontal layout,
											// the buttons get a row of their own. It is closed at
											// 1126, or by CloseArrayElement when a button ends the
											// element early.
											EditorGUILayout.BeginHorizontal();
										}
										// remove element button
										if (attributes.array.isRemove && list.Count > attributes.array.noRemoveCount)
										{
											// Remove is offered only while more than noRemoveCount
											// elements exist. Example: noRemoveCount 1 keeps the
											// last element.
											if (ORKEditor.SmallButton(
												new GUIContent(attributes.array.removeText[0], EditorContent.Instance.RemoveIcon), 
												attributes.array.removeText[1], attributes.array.removeText[2]))
											{
												list.RemoveAt(n);
												
												if (attributes.array.foldout && editLanguage < 0)
												{
													baseEditor.RemoveCurrentFoldout();
												}
												if (attributes.array.callbackRemove != "")
												{
													baseEditor.AutomationRemoveCallback(n, attributes.array.callbackRemove);
												}
												// The foldout was already ended by RemoveCurrentFoldout.
												CloseArrayElement(attributes.array, editLanguage, baseEditor, false);
												// After the removal the next element has moved into
												// slot n, so stepping n back makes the loop draw it
												// in this same pass. The remove callback got the
												// removed index before the step back.
												n--;
												continue;
											}
										}
										// copy element button
										if (attributes.array.isCopy && item is IBaseData)
										{
											if (ORKEditor.SmallButton(new GUIContent("Copy", EditorContent.Instance.CopyIcon), 
											                      "Create a copy of this element.", ""))
											{    
												// The copy is a new instance of the element's
												// runtime type, filled with the original's data
												// through GetData and SetData. It is inserted right
												// after the original, so the loop draws it next.
												object newItem = ReflectionTypeHandler.Instance.CreateInstance(item.GetType());
												((IBaseData)newItem).SetData(((IBaseData)item).GetData());
												list.Insert(n + 1, newItem);
												if (attributes.array.callbackAdd != "")
												{
													baseEditor.AutomationAddCallback(attributes.array.callbackAdd);
												}
											}
										}
										if (attributes.array.isMove)
										{
											if (n > 0 && ORKEditor.SmallButton(new GUIContent("Move Up", EditorContent.Instance.MoveUpIcon), 
											                                 "Move this element up by one position.", ""))
											{
												// After moving down n is stepped back so the loop
												// draws the slot again, which now holds the next
												// element; after moving up the loop goes on, since
												// the element now in this slot was already drawn.
												list[n] = list[n - 1];
												list[n - 1] = item;
												CloseArrayElement(attributes.array, editLanguage, baseEditor, true);
												continue;
											}
											if (n < list.Count - 1 && ORKEditor.SmallButton(new GUIContent("Move Down", EditorContent.Instance.MoveDownIcon), 
											                                  "Move this element down by one position.", ""))
											{
												list[n] = list[n + 1];
												list[n + 1] = item;
												CloseArrayElement(attributes.array, editLanguage, baseEditor, true);
												n--;
												continue;
											}
										}
										// remove, copy buttons if is not horizontal
										if ((attributes.array.isCopy || attributes.array.isMove) && !attributes.array.isHorizontal)
										{
											GUILayout.FlexibleSpace();
											EditorGUILayout.EndHorizontal();
											EditorGUILayout.Separator();
										}
									
										if (attributes.array.callbackBefore != "")
										{
											baseEditor.AutomationCallback(n, attributes.array.callbackBefore);
										}
										
										// The help texts are copied because text is the field's
										// shared help array. Renaming the label on the original
										// would carry the change into later elements and later
										// passes.
										string[] text2 = new string[text.Length];
										Array.Copy(text, text2, text2.Length);
										if (n < typeNames.Length && editLanguage < 0)
										{
											// dataArray
											if (attributes.array.isDataArray)
											{
												// typeNames covers only existing data entries, so
												// elements past them keep the field's own label.
												text2[0] = typeNames[n];
											}
											// datalabel
											if (attributes.array.isDataLabel)
											{
												ORKEditor.BoldLabel(typeNames[n]);
											}
										}
										if (attributes.array.nameIndex)
										{
											// nameIndex appends the element index to the label,
											// for example "Value 2".
											text2[0] += " " + n;
										}
										
										if (attributes.array.showOnly)
										{
											ORKEditor.Label(item.ToString());
										}
										else
										if (attributes.info.isPopup && !attributes.info.noAutoAdd &&
										           ORKDataType.DefenceAttribute == attributes.info.popupType)
										{
											// An int element of a defence attribute popup takes
											// its label and choices from defence attribute n, so
											// the array runs parallel to the defence attributes.
											int value3 = (int)item;
											ORKEditor.Popup(ORK.DefenceAttributes.GetName(n), ref value3, 
												ORK.DefenceAttributes.GetNames(n, true), text2[1], text2[2], attributes.info, baseEditor);
											list[n] = value3;
										}
										else
										// edit element
										{
											// Elements recurse into Value with their runtime type
											// and the array field's attributes. The array field's
											// popup and limit settings therefore apply to each
											// element.
											Value(ref item, fieldInfo, item.GetType(), attributes, text2, instance, baseEditor);
											list[n] = item;
										}
											
										if (attributes.array.callbackAfter != "")
										{
											baseEditor.AutomationCallback(n, attributes.array.callbackAfter);
										}
										
										if (attributes.array.isHorizontal)
										{
											GUILayout.FlexibleSpace();
											EditorGUILayout.EndHorizontal();
										}
										
										if (attributes.array.separator)
										{
											EditorGUILayout.Separator();
										}
										if (attributes.array.enbox)
										{
											EditorGUILayout.EndVertical();
										}
									}
									if (attributes.array.foldout && editLanguage < 0)
									{
										baseEditor.EndFoldout();
									}
								}
							}
							else if (attributes.array.setDefaultValue)
							{
								// Hidden elements with setDefaultValue are overwritten with
								// defaultValue on every pass.
								list[n] = attributes.array.defaultValue;
							}
						}
						
						// add elements field
						if (list.Count > 0 && attributes.array.isAdd)
						{
							if (ORKEditor.Button(
								new GUIContent(attributes.array.addText[0], EditorContent.Instance.AddIcon), 
								attributes.array.addText[1], attributes.array.addText[2]))
							{
								list.Add(ReflectionTypeHandler.Instance.CreateInstance(type.GetElementType()));
								if (attributes.array.callbackAdd != "")
								{
									baseEditor.AutomationAddCallback(attributes.array.callbackAdd);
								}
							}
						}
						
						// ToArray with the element type gives a typed array, which ChangeType
						// returns as the declared array type for Field to write back.
						value = Convert.ChangeType(list.ToArray(type.GetElementType()), type);
					}
				}
			}
		}
		
		/// <summary>
		/// Ends the layout groups opened for the current element in order: the button row, the
		/// horizontal row and the box, then its foldout when endFoldout is true. This lets the
		/// remove and move branches leave the element early without leaving GUI groups open.
		/// </summary>
		private static void CloseArrayElement (ORKEditorArrayAttribute array, int editLanguage, BaseEditor baseEditor, bool endFoldout)
		{
			if ((array.isCopy || array.isMove) && !array.isHorizontal)
			{
				EditorGUILayout.EndHorizontal();
			}
			if (array.isHorizontal)
			{
				EditorGUILayout.EndHorizontal();
			}
			if (array.enbox)
			{
				EditorGUILayout.EndVertical();
			}
			if (endFoldout && array.foldout && editLanguage < 0)
			{
				baseEditor.EndFoldout();
			}
		}
		
		/// <summary>
		/// Draws the attribute set selector and runs CheckBonusLength. It then draws one field per
		/// attack attribute of the selected set, labeled with its name and using the bonus field's
		/// help texts. Position n in bonus belongs to attribute n.
		/// </summary>
		public static void AtkAttrBonus (ref AtkAttrBonus attr, BaseEditor baseEditor)
		{
			Automate("attributeID", attr, baseEditor);
			attr.CheckBonusLength();
			
			EditorGUILayout.Separator();
			// helptext for the bonus list
			FieldInfo fInfo = attr.GetType().GetField("bonus");
			string[] bonusHelpText = GetHelpTexts(fInfo, "bonus");
			
			string[] attributes = ORK.AttackAttributes.GetNames(attr.attributeID);
			for (int n = 0; n < attributes.Length; n++)
			{
				ORKEditor.Field(attributes[n], ref attr.bonus[n], bonusHelpText[1], bonusHelpText[2], null, baseEditor);
			}
		}
		
		/// <summary>
		/// This is the defence counterpart of AtkAttrBonus: the labels come from the defence
		/// attributes of the selected set, and position n in bonus belongs to attribute n.
		/// </summary>
		public static void DefAttrBonus (ref DefAttrBonus attr, BaseEditor baseEditor)
		{
			Automate("attributeID", attr, baseEditor);
			attr.CheckBonusLength();
			
			EditorGUILayout.Separator();
			// helptext for the bonus list
			FieldInfo fInfo = attr.GetType().GetField("bonus");
			string[] bonusHelpText = GetHelpTexts(fInfo, "bonus");
			
			string[] attributes = ORK.DefenceAttributes.GetNames(attr.attributeID);
			for (int n = 0; n < attributes.Length; n++)
			{
				ORKEditor.Field(attributes[n], ref attr.bonus[n], bonusHelpText[1], bonusHelpText[2], null, baseEditor);
			}
		}
		
		/// <summary>
		/// Works like AtkAttrBonus for startValue: CheckLength runs first, then each attack
		/// attribute of the selected set gets the startValue entry at its position.
		/// </summary>
		public static void AtkAttrStartValue (ref AtkAttrStartValue attr, BaseEditor baseEditor)
		{
			Automate("attributeID", attr, baseEditor);
			attr.CheckLength();
			
			EditorGUILayout.Separator();
			// helptext for the bonus list
			FieldInfo fInfo = attr.GetType().GetField("startValue");
			string[] bonusHelpText = GetHelpTexts(fInfo, "startValue");
			
			string[] attributes = ORK.AttackAttributes.GetNames(attr.attributeID);
			for (int n = 0; n < attributes.Length; n++)
			{
				ORKEditor.Field(attributes[n], ref attr.startValue[n], bonusHelpText[1], bonusHelpText[2], null, baseEditor);
			}
		}
		
		/// <summary>
		/// This is the defence counterpart of AtkAttrStartValue, pairing startValue entries with
		/// the selected set's defence attribute names by position.
		/// </summary>
		public static void DefAttrStartValue (ref DefAttrStartValue attr, BaseEditor baseEditor)
		{
			Automate("attributeID", attr, baseEditor);
			attr.CheckLength();
			
			EditorGUILayout.Separator();
			// helptext for the bonus list
			FieldInfo fInfo = attr.GetType().GetField("startValue");
			string[] bonusHelpText = GetHelpTexts(fInfo, "startValue");
			
			string[] attributes = ORK.DefenceAttributes.GetNames(attr.attributeID);
			for (int n = 0; n < attributes.Length; n++)
			{
				ORKEditor.Field(attributes[n], ref attr.startValue[n], bonusHelpText[1], bonusHelpText[2], null, baseEditor);
			}
		}
		
		/// <summary>
		/// Shows three foldouts in turn: equipment parts, weapons and armors. EndFoldout follows
		/// each BeginFoldout whether or not it opened. The part buttons set or clear every part,
		/// and each part's checkbox uses the equipPart field's help texts.
		/// </summary>
		public static void AvailableEquipment (ref AvailableEquipment equip, BaseEditor baseEditor)
		{
			FieldInfo fInfo = equip.GetType().GetField("equipPart");
			AttributeHelper attributes = EditorAttributes.GetAttribute(fInfo, equip.GetType());
			if (baseEditor.BeginFoldout("Equip Parts", "Explain", "", false))
			{
				EditorGUILayout.BeginHorizontal();
				if (ORKEditor.SmallButton("Select All", "Select all equipment parts.", ""))
				{
					for (int n = 0; n < equip.equipPart.Length; n++)
					{
						equip.equipPart[n] = true;
					}
				}
				if (ORKEditor.SmallButton("Select None", "Select no equipment parts.", ""))
				{
					for (int n = 0; n < equip.equipPart.Length; n++)
					{
						equip.equipPart[n] = false;
					}
				}
				GUILayout.FlexibleSpace();
				EditorGUILayout.EndHorizontal();
				for (int n = 0; n < equip.equipPart.Length; n++)
				{
					ORKEditor.Field(ORK.EquipmentParts.GetName(n), ref equip.equipPart[n], attributes.help[1], 
					                attributes.help[2], attributes.info, baseEditor);
				}
			}
			baseEditor.EndFoldout();

			// Weapons are split by IsEquipable under the current part selection: available ones
			// first, then unavailable. Each group's Select All and Select None change only that
			// group. weapon[n] belongs to weapon data n, and each row also shows the weapon's item
			// type name.
			fInfo = equip.GetType().GetField("weapon");
			attributes = EditorAttributes.GetAttribute(fInfo, equip.GetType());
			if (baseEditor.BeginFoldout("Weapons", "Explain", "", false))
			{
				Automate("excludeWeapons", equip, baseEditor);
				EditorGUILayout.Separator();
				ORKEditor.BoldLabel("Available Weapons");
				EditorGUILayout.BeginHorizontal();
				if (ORKEditor.SmallButton("Select All", "Select all available weapons.", ""))
				{
					for (int n = 0; n < equip.weapon.Length; n++)
					{
						if (ORK.Weapons.Get(n).IsEquipable(equip.equipPart))
						{
							equip.weapon[n] = true;
						}
					}
				}
				if (ORKEditor.SmallButton("Select None", "Unselect all available weapons.", ""))
				{
					for (int n = 0; n < equip.weapon.Length; n++)
					{
						if (ORK.Weapons.Get(n).IsEquipable(equip.equipPart))
						{
							equip.weapon[n] = false;
						}
					}
				}
				GUILayout.FlexibleSpace();
				EditorGUILayout.EndHorizontal();
				for (int n = 0; n < equip.weapon.Length; n++)
				{
					if (ORK.Weapons.Get(n).IsEquipable(equip.equipPart))
					{
						EditorGUILayout.BeginHorizontal();
						ORKEditor.Field(ORK.Weapons.GetName(n), ref equip.weapon[n], attributes.help[1], 
					                	attributes.help[2], attributes.info, baseEditor);
						ORKEditor.Label (ORK.ItemTypes.GetName(ORK.Weapons.Get(n).itemType));
						GUILayout.FlexibleSpace();
						EditorGUILayout.EndHorizontal();
					}
				}
				EditorGUILayout.Separator();
				ORKEditor.BoldLabel("Unavailable Weapons");
				EditorGUILayout.BeginHorizontal();
				if (ORKEditor.SmallButton("Select All", "Select all unavailable weapons.", ""))
				{
					for (int n = 0; n < equip.weapon.Length; n++)
					{
						if (!ORK.Weapons.Get(n).IsEquipable(equip.equipPart))
						{
							equip.weapon[n] = true;
						}
					}
				}
				if (ORKEditor.SmallButton("Select None", "Unselect all unavailable weapons.", ""))
				{
					for (int n = 0; n < equip.weapon.Length; n++)
					{
						if (!ORK.Weapons.Get(n).IsEquipable(equip.equipPart))
						{
							equip.weapon[n] = false;
						}
					}
				}
				GUILayout.FlexibleSpace();
				EditorGUILayout.EndHorizontal();
				for (int n = 0; n < equip.weapon.Length; n++)
				{
					if (!ORK.Weapons.Get(n).IsEquipable(equip.equipPart))
					{
						EditorGUILayout.BeginHorizontal();
						ORKEditor.Field(ORK.Weapons.GetName(n), ref equip.weapon[n], attributes.help[1], 
					                	attributes.help[2], attributes.info, baseEditor);
						ORKEditor.Label (ORK.ItemTypes.GetName(ORK.Weapons.Get(n).itemType));
						GUILayout.FlexibleSpace();
						EditorGUILayout.EndHorizontal();
					}
				}
			}
			baseEditor.EndFoldout();
			// Armors follow the same layout as weapons, with armor[n] paired to armor data n and
			// split by IsEquipable on the current parts.
			fInfo = equip.GetType().GetField("armor");
			attributes = EditorAttributes.GetAttribute(fInfo, equip.GetType());
			if (baseEditor.BeginFoldout("Armors", "Explain", "", false))
			{
				Automate("excludeArmors", equip, baseEditor);
				EditorGUILayout.Separator();
				ORKEditor.BoldLabel("Available Armors");
				EditorGUILayout.BeginHorizontal();
				if (ORKEditor.SmallButton("Select All", "Select all available armors.", ""))
				{
					for (int n = 0; n < equip.armor.Length; n++)
					{
						if (ORK.Armors.Get(n).IsEquipable(equip.equipPart))
						{
							equip.armor[n] = true;
						}
					}
				}
				if (ORKEditor.SmallButton("Select None", "Unselect all available armors.", ""))
				{
					for (int n = 0; n < equip.armor.Length; n++)
					{
						if (ORK.Armors.Get(n).IsEquipable(equip.equipPart))
						{
							equip.armor[n] = false;
						}
					}
				}
				GUILayout.FlexibleSpace();
				EditorGUILayout.EndHorizontal();
				for (int n = 0; n < equip.armor.Length; n++)
				{
					if (ORK.Armors.Get(n).IsEquipable(equip.equipPart))
					{
						EditorGUILayout.BeginHorizontal();
						ORKEditor.Field(ORK.Armors.GetName(n), ref equip.armor[n], attributes.help[1], 
					                	attributes.help[2], attributes.info, baseEditor);
						ORKEditor.Label (ORK.ItemTypes.GetName(ORK.Armors.Get(n).itemType));
						GUILayout.FlexibleSpace();
						EditorGUILayout.EndHorizontal();
					}
				}
				EditorGUILayout.Separator();
				ORKEditor.BoldLabel("Unavailable Armors");
				EditorGUILayout.BeginHorizontal();
				if (ORKEditor.SmallButton("Select All", "Select all unavailable armors.", ""))
				{
					for (int n = 0; n < equip.armor.Length; n++)
					{
						if (!ORK.Armors.Get(n).IsEquipable(equip.equipPart))
						{
							equip.armor[n] = true;
						}
					}
				}
				if (ORKEditor.SmallButton("Select None", "Unselect all unavailable armors.", ""))
				{
					for (int n = 0; n < equip.armor.Length; n++)
					{
						if (!ORK.Armors.Get(n).IsEquipable(equip.equipPart))
						{
							equip.armor[n] = false;
						}
					}
				}
				GUILayout.FlexibleSpace();
				EditorGUILayout.EndHorizontal();
				for (int n = 0; n < equip.armor.Length; n++)
				{
					if (!ORK.Armors.Get(n).IsEquipable(equip.equipPart))
					{
						EditorGUILayout.BeginHorizontal();
						ORKEditor.Field(ORK.Armors.GetName(n), ref equip.armor[n], attributes.help[1], 
					                	attributes.help[2], attributes.info, baseEditor);
						ORKEditor.Label (ORK.ItemTypes.GetName(ORK.Armors.Get(n).itemType));
						GUILayout.FlexibleSpace();
						EditorGUILayout.EndHorizontal();
					}
				}
			}
			baseEditor.EndFoldout();
		}
		
		/// <summary>
		/// Draws the equip type, then equipPart, blockPart and blockViewer as three columns in one
		/// row, and afterwards keeps equip and block parts consistent.
		/// </summary>
		public static void EquipableOn (ref EquipableOn equip, BaseEditor baseEditor)
		{
			Automate("equipType", equip, baseEditor);
			EditorGUILayout.Separator();
			
			EditorGUILayout.BeginHorizontal();
			
			// The parts are copied before drawing so that changes made through the columns can be
			// detected afterwards.
			bool[] old = new bool[equip.equipPart.Length];
			Array.Copy(equip.equipPart, old, old.Length);
			
			EditorGUILayout.BeginVertical();
			Automate("equipPart", equip, baseEditor);
			EditorGUILayout.EndVertical();
			
			EditorGUILayout.BeginVertical();
			Automate("blockPart", equip, baseEditor);
			EditorGUILayout.EndVertical();
			
			EditorGUILayout.BeginVertical();
			Automate("blockViewer", equip, baseEditor);
			EditorGUILayout.EndVertical();
			
			bool changed = false;
			
			// A part marked to equip is cleared from blockPart, so no part is both equipped and
			// blocked. Any changed equipPart entry fires the "changed:equippart" callback once.
			// Example: {false, true} becoming {true, true} clears blockPart[0] and fires it.
			for (int n = 0; n < equip.equipPart.Length; n++)
			{
				if (equip.equipPart[n])
				{
					equip.blockPart[n] = false;
				}
				if (old[n] != equip.equipPart[n])
				{
					changed = true;
				}
			}
			
			if (changed)
			{
				baseEditor.AutomationCallback("changed:equippart");
			}
			
			GUILayout.FlexibleSpace();
			EditorGUILayout.EndHorizontal();
		}
		
		/// <summary>
		/// status[n] belongs to status value n. Each shown entry gets a foldout with its fields,
		/// and a level curve summary when it has more than one level value.
		/// </summary>
		public static void StatusDevelopment (ref LearnStatusValue[] status, IBaseData instance, BaseEditor baseEditor)
		{
			for (int n = 0; n < status.Length; n++)
			{
				// Null entries and consumable status values are skipped, with no foldout begun or
				// ended.
				if (status[n] != null && !ORK.StatusValues.Get(n).IsConsumable())
				{
					if (baseEditor.BeginFoldout(ORK.StatusValues.GetName(n),
												 "Define the development settings for this status value.", "", true))
					{
						Automate(status[n], baseEditor);
						if (status[n].levelValue != null && status[n].levelValue.Length > 1)
						{
							// The instance must have an int field named minLevel, which numbers
							// the first level value. Example: minLevel 1 with 99 values shows
							// "Level 1" and "Level 99" with their values.
							FieldInfo fieldInfo = instance.GetType().GetField("minLevel");
							int minLevel = (int)fieldInfo.GetValue(instance);
							EditorGUILayout.LabelField("Level " + minLevel, 
							                           status[n].levelValue[0].ToString());
							EditorGUILayout.LabelField("Level " + (status[n].levelValue.Length + minLevel - 1), 
							                           status[n].levelValue[status[n].levelValue.Length - 1].ToString());
							if (ORKEditor.MediumButton(
								new GUIContent("Edit Curve", EditorContent.Instance.EditIcon), 
								"Open the status value development curve.\nConfirm changes by clicking on the 'Ok' button.", ""))
							{
								// Edit Curve stores a new curve editor on the window, given the
								// status name, index, minimum level and the levelValue array
								// passed by ref.
								global::ORKWindow.Instance().statDev = new EditorStatusDevelopment(
									ORK.StatusValues.GetName(n), n, minLevel, 
									ref status[n].levelValue);
							}
						}
					}
					baseEditor.EndFoldout();
				}
			}
		}
		#endregion
		#region attributes
		/// <summary>
		/// Creates a set of attributes for the given type for the Editor system.
		/// </summary>
		/// <returns>The attributes.</returns>
		/// <param name="type">Type.</param>
		public static Dictionary<string, AttributeHelper> CreateAttributes (Type type)
		{
			// A null type gives an empty dictionary. Dictionary.Add throws on a repeated field
			// name, so names returned by GetFields must be unique.
			Dictionary<string, AttributeHelper> dict = new Dictionary<string, AttributeHelper>();
			
			if (type != null)
			{
				FieldInfo[] fieldInfo = ReflectionTypeHandler.Instance.GetFields(type);
				for (int n = 0; n < fieldInfo.Length; n++)
				{
					dict.Add(fieldInfo[n].Name, GetFieldAttributes(fieldInfo[n]));
				}
			}
			
			return dict;
		}

		/// <summary>
		/// read the attributes for the given field
		/// </summary>
		/// <returns>The field attributes.</returns>
		/// <param name="fieldInfo">Field info.</param>
		public static AttributeHelper GetFieldAttributes (FieldInfo fieldInfo)
		{
			// info, layout and array always receive an instance, either read or default, so
			// Automate reads them without null checks. limit may be null, and label is
			// null-checked before use.
			AttributeHelper attributes = new AttributeHelper();
			attributes.help = GetHelpTexts(fieldInfo, fieldInfo.Name);
			attributes.info = GetEditorInfo(fieldInfo);
			attributes.limit = GetFieldLimit(fieldInfo);
			attributes.layout = GetLayoutInfo(fieldInfo);
			attributes.array = GetArrayInfo(fieldInfo);
			attributes.label = GetLabels(fieldInfo);			
			return attributes;
		}
		
		public static string[] GetHelpTexts (FieldInfo fieldInfo, string name)
		{
			// The first help attribute wins. Its text is used as label, description and extra text
			// at positions 0, 1 and 2. Without one, the field name and a fixed note take those
			// places, so the search at 239 always finds three entries.
			object[] attributes = fieldInfo.GetCustomAttributes(typeof(ORKEditorHelpAttribute), true);
			
			if (attributes.Length != 0)
			{
				return (attributes[0] as ORKEditorHelpAttribute).text;
			}
			else
			{
				return new string[]{name, "No information available.", ""};
			}
		}
		
		/// <summary>
		/// Gets the type help text.
		/// </summary>
		/// <returns>The type help text.</returns>
		/// <param name="type">Type.</param>
		public static string[] GetHelpTexts (Type type)
		{
			// Type-level help text follows the same rule as the field version, with the type's
			// name as the default label.
			object[] attributes = type.GetCustomAttributes(typeof(ORKEditorHelpAttribute), true);
			
			if (attributes.Length != 0)
			{
				return (attributes[0] as ORKEditorHelpAttribute).text;
			}
			else
			{
				return new string[]{type.Name, "No information available.", ""};
			}
		}
		
		public static ORKEditorLimitAttribute GetFieldLimit (FieldInfo fieldInfo)
		{
			// Returns null when there is no limit attribute, which is why Value tests
			// attributes.limit before using it.
			object[] attributes = fieldInfo.GetCustomAttributes(typeof(ORKEditorLimitAttribute), true);
			
			if (attributes.Length != 0)
			{
				return (attributes[0] as ORKEditorLimitAttribute);
			}
			else
			{
				return null;
			}
		}
		
		public static ORKEditorInfoAttribute GetEditorInfo (FieldInfo fieldInfo)
		{
			object[] attributes = fieldInfo.GetCustomAttributes(typeof(ORKEditorInfoAttribute), true);
			
			if (attributes.Length != 0)
			{
				ORKEditorInfoAttribute info = attributes[0] as ORKEditorInfoAttribute;
				// a title with its description and default text begins a foldout like the foldout texts
				if (info.title != "" && !info.beginFoldout)
				{
					info.beginFoldout = true;
					info.foldoutText = new string[]{info.title, info.description, info.defaultText};
				}
				return info;
			}
			else
			{
				// A field without an info attribute gets a fresh default instance, so the foldout,
				// box and label settings read in Automate are never null.
				return new ORKEditorInfoAttribute();
			}
		}
		
		public static ORKEditorArrayAttribute GetArrayInfo (FieldInfo fieldInfo)
		{
			object[] attributes = fieldInfo.GetCustomAttributes(typeof(ORKEditorArrayAttribute), true);
			
			if (attributes.Length != 0)
			{
				return (attributes[0] as ORKEditorArrayAttribute);
			}
			else
			{
				return new ORKEditorArrayAttribute();
			}
		}
		
		public static ORKEditorLayoutAttribute GetLayoutInfo (FieldInfo fieldInfo)
		{
			object[] attributes = fieldInfo.GetCustomAttributes(typeof(ORKEditorLayoutAttribute), true);
			
			if (attributes.Length != 0)
			{
				return (attributes[0] as ORKEditorLayoutAttribute);
			}
			else
			{
				return new ORKEditorLayoutAttribute();
			}
		}
		
		public static ORKEditorLabelAttribute[] GetLabels (FieldInfo fieldInfo)
		{
			// Returns every label attribute of the field. A null result is treated by Automate as
			// having no extra labels.
			return fieldInfo.GetCustomAttributes(typeof(ORKEditorLabelAttribute), true) as ORKEditorLabelAttribute[];
		}
		#endregion
	}
}
