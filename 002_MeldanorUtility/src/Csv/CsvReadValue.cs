/*
 * Callback that receives one CSV value with its record, field, line and character positions.
 */
namespace Meldanor.Utility.Csv
{
	public delegate void CsvReadValue(int recordIndex, int fieldIndex, int lineIndex, int charIndex, string value);
}
