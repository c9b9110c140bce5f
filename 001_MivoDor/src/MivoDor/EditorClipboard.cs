/*
 * Pairs a DataObject with a Type, both set by the constructor.
 */
using System;

namespace MivoDor
{
	public class EditorClipboard
	{
		public DataObject data;

		public Type type;

		public EditorClipboard(DataObject data, Type type)
		{
			this.data = data;
			this.type = type;
		}
	}
}
