using System;
using System.IO;
using System.Text;

namespace Meldanor.Utility.Csv{
	/// <summary>IETF RFC 4180-standard-conformant CSV reader that uses a callback-driven API, minimising intermediate garbage allocations.</summary>
	public static class CsvReader{
		private enum State{
			AtStartOfField,
			InQuotedField,
			InQuotedFieldAfterQuote,
			InUnquotedField,
			AfterQuotedField
		}

		/// <summary>Reads all RFC-4180 CSV records from <paramref name="reader"/>, invoking <paramref name="valueCallback"/> for each field, and returns the number of records read.</summary>
		/// <param name="reader">The <see cref="TextReader"/> to read from. May not be <see langword="null"/>.</param>
		/// <param name="valueCallback">The callback function that receives the value of each field along with its coordinates. May not be <see langword="null"/>.</param>
		public static int Read( TextReader reader, CsvReadValue valueCallback ){
			if( reader        == null ) throw new ArgumentNullException( nameof(reader      ) );
			if( valueCallback == null ) throw new ArgumentNullException( nameof(valueCallback) );

			var txt            = new StringBuilder();
			var state          = State.AtStartOfField;
			int xLine          = 0;
			int yLine          = 0;
			int xCol           = -1;
			int xField         = 0;
            
			while( reader.Read() is Int32 rdInt && rdInt != -1 ){

				Char c = (Char)rdInt;
				xCol++;

				switch( state ){
				case State.AtStartOfField:
					// Skip whitespace.
					if( c == ' ' ) {
						continue;
					// On encountering a '"' character in this state, move to the InQuotedField state.
					} else if( c == '"' ){
						state = State.InQuotedField;

					// If an empty field is encountered, invoke the value callback
					} else if( c == ',' ){
						valueCallback( xLine, xField, yLine, xCol, txt.ToString() );
						xField++;
						txt.Length = 0;
					} else if( c == '\r' || c == '\n' ){
						if( c == '\r' ){
							if( reader.Peek() is Int32 next && next != -1 ){
								if( (Char)next != '\n' ) throw new CsvParseException( "Invalid character after '\\r'.{0}", yLine, xCol, (Char)next, '\n' );
								reader.Read();
							} else {
								break;
							}
						}

						state = State.AtStartOfField;

						// We need to handle a quirk where a trailing empty line is given by the reader and then we would count/issue an extra empty row...
						// 	...so we special-case the "if we haven't had any values at all on this line and the field is blank, then skip this row".
						if( xField != 0 || txt.Length != 0 ){
							valueCallback( xLine, xField, yLine, xCol, txt.ToString() );
							txt.Length = 0; // Reset
							xLine++;
						}
						yLine++;
						xCol      = -1;
						xField    =  0;
					
					} else {
						state = State.InUnquotedField;
						
						// Reprocess character within new state
						goto case State.InUnquotedField;
					}
					break;
				case State.InQuotedField:
					// If we encounter a '"' character in this state, move to InQuotedFieldAfterQuote state. 
					// Otherwise add it to the current value and continue processing the value.
					if( c == '"' ){
						state = State.InQuotedFieldAfterQuote;
					} else {
						txt.Append( c );
					}
					break;
				case State.InQuotedFieldAfterQuote:
					// If we encounter another '"' character in this state, it is the second of a pair. The state moves back to InQuotedField.
					// If it's anything else, it indicates that we've finished the current field, so process it as in the AfterQuotedField state.
					if( c == '"' ) {
						txt.Append( c );
						state = State.InQuotedField;
					} else {
						state = State.AfterQuotedField;
						goto case State.AfterQuotedField;
					}
					break;
				case State.AfterQuotedField:
					// After a closing quote only whitespace or the end of the field may follow.
					if( c == ' ' ) continue;    // Skip whitespace.
					if( c != ',' && c != '\r' && c != '\n' ) throw new CsvParseException( "Invalid character after '\"'.{0}", yLine, xCol, c, ',', '\r', '\n' );
					goto case State.InUnquotedField; // process state

				case State.InUnquotedField:
					switch( c ){
						// Comma signifies the end of the current field. 
						// We'll invoke the event handler to process this field, 
						// and move back to the AtStartOfField state.
						case ',':
							state = State.AtStartOfField;
							valueCallback( xLine, xField, yLine, xCol, txt.ToString() );
							txt.Length = 0; // Reset value.
							xField++;
							continue;
						case '\r':
							if( reader.Peek() is Int32 ni && ni != -1 ) {
								if( (Char)ni != '\n' ) throw new CsvParseException( "Invalid character after \\r.{0}", yLine, xCol, (Char)ni, '\n' );
								reader.Read();
								goto case '\n';
							}
							break;

						case '\n':
							state = State.AtStartOfField;
							valueCallback( xLine, xField, yLine, xCol, txt.ToString() );
							txt.Length = 0; // Reset value.
							yLine++;
							xCol    = -1;
							xField  =  0;
							xLine++;
							break;
						
						case '"':throw new CsvParseException( "Invalid character in unquoted field.{0}", yLine, xCol, c, ',', '\r', '\n' );
						default:
							txt.Append( c );
							break;
					}
					break;
				}
			}

			bool addRemainHunk = false;
			switch( state ){
				case State.AtStartOfField:
				case State.InQuotedFieldAfterQuote:
				case State.InUnquotedField:
				case State.AfterQuotedField:
					addRemainHunk = txt.Length > 0 || xField != 0 || state == State.InQuotedFieldAfterQuote || state == State.AfterQuotedField;
					if( addRemainHunk ) {
						valueCallback( xLine, xField, yLine, xCol, txt.ToString() );
						txt.Length = 0;
					}
					break;

				case State.InQuotedField:
					// In quoted state we require closing quotes
					throw new CsvParseException( "Encountered EOF while in quoted field value.", yLine, xCol );
			}

			return xLine + (addRemainHunk ? 1 : 0);
		}
	}
}
