using UnityEngine;

namespace MivoDor.Menu
{
	/// <summary>
	/// The data of a quantity exchange, e.g. buying, selling, giving or dropping an item: the
	/// shortcut, the quantity and the calls adding and removing the items and money.
	/// </summary>
	public class QuantityData
	{
		/// <summary>
		/// The combatant exchanging.
		/// </summary>
		public Combatant combatant;

		/// <summary>
		/// The boxes are shown while the game is paused.
		/// </summary>
		public bool inPause;

		/// <summary>
		/// Called after the exchange, or null.
		/// </summary>
		public IQuantityCallback callback;

		/// <summary>
		/// The exchanged shortcut.
		/// </summary>
		public IShortcut shortcut;

		/// <summary>
		/// The exchanged quantity.
		/// </summary>
		public int quantity = 1;

		/// <summary>
		/// The maximum quantity.
		/// </summary>
		public int maxQuantity;

		/// <summary>
		/// The quantity the receiver already has.
		/// </summary>
		public int availableQuantity;

		/// <summary>
		/// The currency of the price.
		/// </summary>
		public int currencyID;

		/// <summary>
		/// The money the combatant has.
		/// </summary>
		public int availableCurrency;

		/// <summary>
		/// The price of one item.
		/// </summary>
		public int price;

		/// <summary>
		/// What the exchange is, e.g. buying.
		/// </summary>
		public QuantitySelectionMode mode;

		/// <summary>
		/// Adds the items to the receiver, or null.
		/// </summary>
		public AddQuantity add;

		/// <summary>
		/// Removes the items from the giver, or null.
		/// </summary>
		public RemoveQuantity remove;

		/// <summary>
		/// Adds the money, or null.
		/// </summary>
		public MoneyQuantity addMoney;

		/// <summary>
		/// Removes the money, or null.
		/// </summary>
		public MoneyQuantity subMoney;

		/// <summary>
		/// The question confirming the exchange, or null.
		/// </summary>
		public QuantityQuestionChoice question;

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Menu.QuantityData"/> class.
		/// </summary>
		public QuantityData(Combatant combatant, bool inPause, IQuantityCallback callback, IShortcut shortcut,
			int maxQuantity, int availableQuantity, int currencyID, int availableCurrency, int price,
			QuantitySelectionMode mode, AddQuantity add) :
			this(combatant, inPause, callback, shortcut, maxQuantity, availableQuantity, currencyID,
				availableCurrency, price, mode, add, null, null, null, null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="MivoDor.Menu.QuantityData"/> class.
		/// </summary>
		public QuantityData(Combatant combatant, bool inPause, IQuantityCallback callback, IShortcut shortcut,
			int maxQuantity, int availableQuantity, int currencyID, int availableCurrency, int price,
			QuantitySelectionMode mode, AddQuantity add, RemoveQuantity remove, MoneyQuantity addMoney,
			MoneyQuantity subMoney, QuantityQuestionChoice question)
		{
			this.combatant = combatant;
			this.inPause = inPause;
			this.callback = callback;
			this.shortcut = shortcut;
			this.maxQuantity = maxQuantity;
			this.availableQuantity = availableQuantity;
			this.currencyID = currencyID;
			this.availableCurrency = availableCurrency;
			this.price = price;
			this.mode = mode;
			this.add = add;
			this.remove = remove;
			this.addMoney = addMoney;
			this.subMoney = subMoney;
			this.question = question;
		}

		/// <summary>
		/// Executes the exchange of the quantity, after the question was accepted if there is one.
		/// </summary>
		public void Execute()
		{
			if(this.quantity > 0)
			{
				if(this.question != null)
				{
					this.question.Show(this, this.QuestionClosed);
				}
				else
				{
					this.DoExecute();
				}
			}
		}

		private void QuestionClosed(bool accepted)
		{
			if(accepted)
			{
				this.DoExecute();
			}
		}

		/// <summary>
		/// Adds the items to the receiver; if that worked, removes them from the giver and
		/// exchanges the money.
		/// </summary>
		private void DoExecute()
		{
			if(this.add == null || this.add(this.shortcut.GetCopy(this.quantity), true, true, true))
			{
				if(this.remove != null)
				{
					this.remove(this.shortcut, this.quantity, true, true);
				}
				int total = this.price * this.quantity;
				if(this.addMoney != null)
				{
					this.addMoney(this.currencyID, total, true, true);
				}
				if(this.subMoney != null)
				{
					this.subMoney(this.currencyID, total, true, true);
				}
				if(this.callback != null)
				{
					this.callback.QuantityCallback(this.shortcut, this.quantity, this.mode);
				}
			}
		}
	}
}
