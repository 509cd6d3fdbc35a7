using UnityEngine;
using System.Collections.Generic;

namespace Google2u {
	///<summary>
	///Model object based off "TextMenu"
	///</summary>
	public  sealed partial class TextMenu : IGoogle2uDB {
		/// <summary>
		/// Gets the instance.
		/// </summary>
		/// <value>The instance.</value>
		public static TextMenu Instance { get { return NestedTextMenu.instance;} }
		
        /// <summary>
        /// Row i must hold the text for the rowIds member whose value is i, because every lookup
        /// indexes this list by that value.
        /// </summary>
        public List<TextMenuRow> Rows;

        //Expose Getting Rows Generically
		public IGoogle2uRow GetGenRow(string in_RowString) {
            IGoogle2uRow row = null;
            // Enum.Parse is case-sensitive here. It also accepts a numeric string such as "3",
            // which selects row 3 directly. A comma-separated list of names is OR-ed into a single
            // value.
            try { row = this.Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)]; }
            catch (System.ArgumentException) { }
			return row;
		}
        /// <summary>
        /// Same lookup as GetRow(rowIds), but returns the row through the generic row interface.
        /// </summary>
        public IGoogle2uRow GetGenRow(rowIds in_RowID) {
			IGoogle2uRow row = null;
			// The enum value is used as a list index, with no search by id.
			try { row = this.Rows[(int)in_RowID]; } 
			catch (System.ArgumentOutOfRangeException keyError) { Debug.LogError(in_RowID + " not found: " + keyError.Message); }
			return row;
		}
		
		/// <summary>
		/// Get the value of this sheet at index (returns null on not found - logs an error)
		/// </summary>
		/// <returns>This table's row.</returns>
		/// <param name="in_RowID">the row ID - the first column value in the sheet.</param>
		public TextMenuRow GetRow(rowIds in_RowID) {
			TextMenuRow row = null;
			try { row = this.Rows[(int)in_RowID]; } 
			catch (System.ArgumentOutOfRangeException keyError) { Debug.LogError(in_RowID + " not found: " + keyError.Message); }
			return row;
		}

        //Expose Getting Rows by string name
		public TextMenuRow GetRow(string in_RowString) {
            TextMenuRow row = null;
            // Lookup by member name. A null, empty or unknown name, or a parsed value that falls
            // outside Rows, gives a null result without logging anything.
            try { row = this.Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)]; }
            catch (System.ArgumentException) { }
			return row;
		}

        //NestedTextMenu (singleton - Instance)
		private class NestedTextMenu {
			/// <summary>
			/// Created once, on first use, through static initialization of the nested type. The
			/// runtime runs that initialization only once, even when several threads reach Instance
			/// at the same time.
			/// </summary>
			internal static readonly TextMenu instance = new TextMenu();
		}
		
	
	}
}
//end namespace Google2u
