/*
 * Extends the Kala entity with a rule that fills Vahed from VahedAnbar when a VahedAnbar change is
 * reported and Vahed is still null, and with two queries over ForooshgahContext.MojoodiAnbar for
 * this item's stock.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Mercury.Framework;
using Mercury.Framework.DBO;

namespace Forooshgah

 {
	public partial class Kala
	{
		#region Custom Changes Code


		public override void OnPropertyChanged(string name)
		{
			base.OnPropertyChanged(name);
			if (name == "VahedAnbar")
			{
				if (Vahed == null) Vahed = VahedAnbar;
			}
		}

		[NotMapped]
		public virtual List<MojoodiAnbar> SerialHayeMojood
		{
			get
			{
				// Only rows with Mojoodi exactly 1 count, and both the stock row and the item
				// itself must have GhabelForoosh true.
				return ForooshgahContext.MojoodiAnbar.Where(mojoodiAnbar => mojoodiAnbar.Kala.ID == ID && mojoodiAnbar.Mojoodi == 1 && mojoodiAnbar.GhabelForoosh == true && mojoodiAnbar.Kala.GhabelForoosh == true).ToList();
			}
		}
		public virtual decimal MojoodiKol
		{
			get
			{
				// The matching rows are loaded into memory and then summed, so an item with no
				// stock rows yields 0.
				return ForooshgahContext.MojoodiAnbar.Where(mojoodiAnbar => mojoodiAnbar.KalaID == ID)
					.ToList()
					.Sum(mojoodiAnbar => mojoodiAnbar.Mojoodi);
			}
		}
		#endregion Custom


	}
}
