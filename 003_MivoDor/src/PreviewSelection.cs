using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace MivoDor
{
	/// <summary>
	/// Data of a preview selection.
	/// </summary>
	public class PreviewSelection : IContent, IContentSimple
	{
		//
		// variables
		//
		private Combatant user;
		
		private List<Combatant> targets;
		private List<Combatant> selectedTargets;
		
		private IPreviewable content;
		
		private GUIBox boxOrigin;

		private PreviewValues userValues;
		
		private bool isTooltip = false;
		
		//
		// constructors
		//
		/// <summary>
		/// Create a preview settings data of a value reset.
		/// </summary>
		/// <param name="user">The user container the user values.</param>
		/// <param name="userValues">The user values to display a preview of.</param>
		public PreviewSelection(Combatant user, PreviewValues userValues)
		{
			// A null user falls back to the active group's leader, so User is never null as long
			// as a leader exists. This constructor leaves targets and content null.
			this.user = ((user != null) ? user : ORK.Game.ActiveGroup.Leader);

			this.userValues = userValues;
		}

		/// <summary>
		/// Create a preview settings data of a combatant.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="targets">The targets.</param>
		/// <param name="content">The preview content.</param>
		/// <param name="isTooltip">If set to <c>true</c> is tooltip.</param>
		public PreviewSelection(Combatant user, List<Combatant> targets, IPreviewable content,
			bool isTooltip) : this(user, targets, content, isTooltip, null)
		{
		}

		/// <summary>
		/// Create a preview settings data of a combatant.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="targets">The targets.</param>
		/// <param name="content">The preview content.</param>
		/// <param name="isTooltip">If set to <c>true</c> is tooltip.</param>
		/// <param name="boxOrigin">The origin GUI box.</param>
		public PreviewSelection(Combatant user, List<Combatant> targets, IPreviewable content,
			bool isTooltip, GUIBox boxOrigin) : this(user, targets, null, content, isTooltip, boxOrigin)
		{
		}

		/// <summary>
		/// Create a preview settings data of a combatant.
		/// </summary>
		/// <param name="user">The user.</param>
		/// <param name="targets">The targets.</param>
		/// <param name="selectedTargets">The selected targets.</param>
		/// <param name="content">The preview content.</param>
		/// <param name="isTooltip">If set to <c>true</c> is tooltip.</param>
		/// <param name="boxOrigin">The origin GUI box.</param>
		public PreviewSelection(Combatant user, List<Combatant> targets,
			List<Combatant> selectedTargets, IPreviewable content,
			bool isTooltip, GUIBox boxOrigin)
		{
			// The same leader fallback applies here, so GetHashCode and the equality checks can
			// read user without a null check.
			this.user = ((user != null) ? user : ORK.Game.ActiveGroup.Leader);
			this.targets = targets;
			this.selectedTargets = selectedTargets;
			this.isTooltip = isTooltip;
			this.boxOrigin = boxOrigin;
			// A shop wrapper is unwrapped to its inner shortcut. This lets a preview from a shop
			// compare equal to one made from the plain shortcut.
			if ((content is ShopWrapperShortcut))
			{
				this.content = ((ShopWrapperShortcut)content).Shortcut;
			}
			else
			{
				this.content = content;
			}
		}
		
		//
		// public
		//
		/// <summary>
		/// The combatant using the action.
		/// </summary>
		/// <value>The user.</value>
		public Combatant User
		{
			get
			{
				return this.user;
			}
		}

		/// <summary>
		/// The targets of the action.
		/// </summary>
		/// <value>The targets.</value>
		public List<Combatant> Targets
		{
			get
			{
				return this.targets;
			}
		}

		/// <summary>
		/// The content of the action.
		/// </summary>
		/// <value>The content.</value>
		public IPreviewable Content
		{
			get
			{
				return this.content;
			}
		}

		/// <summary>
		/// Whether or not this selection is defined by a tooltip.
		/// </summary>
		/// <value><c>true</c> if this instance is tooltip; otherwise, <c>false</c>.</value>
		public bool IsTooltip
		{
			get
			{
				return this.isTooltip;
			}
		}

		/// <summary>
		/// Gets or sets the origin GUI box.
		/// </summary>
		/// <value>The origin box.</value>
		public GUIBox BoxOrigin
		{
			get
			{
				return this.boxOrigin;
			}
			set
			{
				this.boxOrigin = value;
			}
		}

		/// <summary>
		/// Gets the user values.
		/// </summary>
		/// <value>The user values.</value>
		public PreviewValues UserValues
		{
			get
			{
				return this.userValues;
			}
		}

		/// <summary>
		/// Whether or not the target is defined.
		/// </summary>
		/// <returns><c>true</c>, if the target is defined, <c>false</c> otherwise.</returns>
		/// <param name="target">The target.</param>
		public bool ContainsTarget(Combatant target)
		{
			// A null target list means no restriction, so every combatant counts as contained. An
			// empty list contains no one.
			return (null == this.targets || this.targets.Contains(target));
		}

		/// <summary>
		/// Whether or not the target is one of the selected targets.
		/// </summary>
		/// <returns><c>true</c>, if the target is currently selected, <c>false</c> otherwise.</returns>
		/// <param name="target">The target.</param>
		public bool IsSelectedTarget(Combatant target)
		{
			// Unlike ContainsTarget, a null selection list means nothing is selected.
			return (this.selectedTargets != null && this.selectedTargets.Contains(target));
		}

		//
		// IContent
		//
		/// <summary>
		/// Gets the unique ID of the content.
		/// </summary>
		/// <value>The ID.</value>
		public int ID
		{
			get
			{
				// Every IContent member forwards to content. A selection built only from user
				// values has no content, so these members require one of the content constructors.
				return this.content.ID;
			}
		}
		/// <summary>
		/// Gets the unique type ID of the content.
		/// </summary>
		/// <value>The type ID.</value>
		public int TypeID
		{
			get
			{
				return this.content.TypeID;
			}
		}
		/// <summary>
		/// Gets the name of the content.
		/// </summary>
		/// <returns>The name.</returns>
		public string GetName()
		{
			return this.content.GetName();
		}
		/// <summary>
		/// Gets the short name of the content.
		/// </summary>
		/// <returns>The short name.</returns>
		public string GetShortName()
		{
			return this.content.GetShortName();
		}
		/// <summary>
		/// Gets the description of the content.
		/// </summary>
		/// <returns>The description.</returns>
		public string GetDescription()
		{
			return this.content.GetDescription();
		}
		/// <summary>
		/// Gets the icon text code of the content.
		/// </summary>
		/// <returns>The icon text code.</returns>
		public string GetIconTextCode()
		{
			return this.content.GetIconTextCode();
		}
		/// <summary>
		/// Gets the icon of the content.
		/// </summary>
		/// <returns>The icon.</returns>
		public Texture GetIcon()
		{
			return this.content.GetIcon();
		}
		/// <summary>
		/// Gets the GUIContent to display for the content.
		/// </summary>
		/// <returns>The content.</returns>
		public GUIContent GetContent()
		{
			return this.content.GetContent();
		}
		/// <summary>
		/// Gets the type content of this content.
		/// </summary>
		/// <returns>The type content.</returns>
		public IContentSimple GetTypeContent()
		{
			return this.content.GetTypeContent();
		}
		/// <summary>
		/// Gets the information of this content.
		/// </summary>
		/// <returns>The information.</returns>
		/// <param name="c">Combatant.</param>
		public string GetInfo(Combatant c)
		{
			return this.content.GetInfo(c);
		}

		//
		// equals
		//
		/// <summary>
		/// Serves as a hash function for a <see cref="MivoDor.PreviewSelection"/> object.
		/// </summary>
		/// <returns>A hash code for this instance that is suitable for use in hashing algorithms and data structures such as a hash table.</returns>
		public override int GetHashCode()
		{
			// Only user and content feed the hash. Selections that differ in targets, user values
			// or box still hash alike, which is allowed because Equals is stricter.
			int hash = 17;
			hash = hash * 23 + this.user.GetHashCode();
			hash = hash * 23 + (this.content != null ? this.content.GetHashCode() : 0);
			return hash;
		}

		/// <summary>
		/// Compares the target list with another target list.
		/// </summary>
		/// <returns><c>true</c>, if the target lists are equal, <c>false</c> otherwise.</returns>
		/// <param name="list">The target list.</param>
		private bool CompareTargets(List<Combatant> list)
		{
			// Two lists are equal when they are the same reference, including both being null, or
			// when they hold the same combatants in the same order. The lists [a, b] and [b, a]
			// are not equal.
			if (this.targets == list)
			{
				return true;
			}
			else if (this.targets != null
				&& list != null &&
				this.targets.Count == list.Count)
			{
				for (int c = 0; c < this.targets.Count; c++)
				{
					if (this.targets[c] != list[c])
					{
						return false;
					}
				}

				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Uses the same order-sensitive rule as CompareTargets, applied to the selected targets.
		/// </summary>
		private bool CompareSelectedTargets(List<Combatant> list)
		{
			if (this.selectedTargets == list)
			{
				return true;
			}
			else if (this.selectedTargets != null
				&& list != null &&
				this.selectedTargets.Count == list.Count)
			{
				for (int c = 0; c < this.selectedTargets.Count; c++)
				{
					if (this.selectedTargets[c] != list[c])
					{
						return false;
					}
				}

				return true;
			}

			return false;
		}
		
		/// <summary>
		/// Compares the user values with the other values.
		/// </summary>
		/// <returns>Whether or not the values are equal.</returns>
		/// <param name="other">The other user values.</param>
		private bool CompareUserValues(PreviewValues other)
		{
			// Two null values are equal. A null on one side only is unequal. Otherwise the action
			// bar and grid move changes are compared.
			if (this.userValues == null)
			{
				return (other == null);
			}
			else if (other == null)
			{
				return (this.userValues == null);
			}

			return this.userValues.CompareTo(other);
		}
		/// <summary>
		/// Compares the GUI box with the other GUI box.
		/// </summary>
		/// <returns>Whether or not the GUI boxes are equal.</returns>
		/// <param name="other">The other GUI box.</param>
		private bool CompareBoxOrigin(GUIBox other)
		{
			if (this.boxOrigin == null)
			{
				return (other == null);
			}
			else if (other == null)
			{
				return (this.boxOrigin == null);
			}

			// GUI boxes are compared by reference.
			return (this.boxOrigin == other);
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to the current <see cref="MivoDor.PreviewSelection"/>.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object"/> to compare with the current <see cref="MivoDor.PreviewSelection"/>.</param>
		/// <returns><c>true</c> if the specified <see cref="System.Object"/> is equal to the current
		/// <see cref="MivoDor.PreviewSelection"/>; otherwise, <c>false</c>.</returns>
		public override bool Equals(object obj)
		{
			if (obj is PreviewSelection)
			{
				PreviewSelection p = (PreviewSelection)obj;
				// user and content are compared with ==, which relies on whatever equality
				// operators those types define.
				return (p.user == this.user &&
					p.content == this.content &&
					this.CompareTargets(p.targets) &&
					this.CompareSelectedTargets(p.selectedTargets) &&
					this.CompareUserValues(p.userValues) &&
					this.CompareBoxOrigin(p.boxOrigin)
					);
			}
			return false;
		}
		
		/// <summary>
		/// Implements the operator ==.
		/// </summary>
		/// <param name="p1">The first <see cref="MivoDor.PreviewSelection"/> instance.</param>
		/// <param name="p2">The second <see cref="MivoDor.PreviewSelection"/> instance.</param>
		public static bool operator ==(PreviewSelection p1, PreviewSelection p2)
		{
			// The casts to object avoid calling this operator recursively when checking for null.
			if ((object)p1 == null)
			{
				return (object)p2 == null;
			}
			else if ((object)p2 == null)
			{
				return (object)p1 == null;
			}
			
			return (p1.user == p2.user &&
				p1.content == p2.content &&
				p1.CompareTargets(p2.targets) &&
				p1.CompareSelectedTargets(p2.selectedTargets) &&
				p1.CompareUserValues(p2.userValues) &&
				p1.CompareBoxOrigin(p2.boxOrigin)
				);
		}
		
		/// <summary>
		/// Implements the operator !=.
		/// </summary>
		/// <param name="p1">The first <see cref="MivoDor.PreviewSelection"/> instance.</param>
		/// <param name="p2">The second <see cref="MivoDor.PreviewSelection"/> instance.</param>
		public static bool operator !=(PreviewSelection p1, PreviewSelection p2)
		{
			if ((object)p1 == null)
			{
				return (object)p2 != null;
			}
			else if ((object)p2 == null)
			{
				return (object)p1 != null;
			}
			
			// This is the exact negation of the == operator, so the two operators always give
			// opposite results.
			return (p1.user != p2.user ||
				p1.content != p2.content ||
				!p1.CompareTargets(p2.targets) || 
				!p1.CompareSelectedTargets(p2.selectedTargets) ||
				!p1.CompareUserValues(p2.userValues) ||
				!p1.CompareBoxOrigin(p2.boxOrigin)
				);
		}
	}
}
