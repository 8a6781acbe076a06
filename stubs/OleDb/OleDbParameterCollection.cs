// Stand-in for System.Data.OleDb.OleDbParameterCollection: the parameters of an OleDbCommand, kept in the order they
// were added, which is the order the Access engine's stand-in binds them in (stubs/OleDb/OleDbCommand.cs).
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace System.Data.OleDb
{
	public sealed class OleDbParameterCollection : DbParameterCollection
	{
		private readonly List<OleDbParameter> items = new List<OleDbParameter>();

		internal OleDbParameterCollection()
		{
		}

		public new OleDbParameter this[int index]
		{
			get { return items[index]; }
			set { SetParameter(index, value); }
		}

		public new OleDbParameter this[string parameterName]
		{
			get { return (OleDbParameter)GetParameter(parameterName); }
			set { SetParameter(parameterName, value); }
		}

		public OleDbParameter Add(OleDbParameter value)
		{
			Add((object)value);
			return value;
		}

		public OleDbParameter Add(string parameterName, OleDbType oleDbType, int size, string sourceColumn)
		{
			return Add(new OleDbParameter(parameterName, oleDbType, size, sourceColumn));
		}

		public OleDbParameter AddWithValue(string parameterName, object value)
		{
			return Add(new OleDbParameter(parameterName, value));
		}

		public override int Add(object value)
		{
			items.Add(Validate(value));
			return items.Count - 1;
		}

		public override void AddRange(Array values)
		{
			foreach (object value in values)
			{
				Add(value);
			}
		}

		public override void Clear()
		{
			foreach (OleDbParameter item in items)
			{
				item.Parent = null;
			}
			items.Clear();
		}

		public override bool Contains(object value)
		{
			return IndexOf(value) >= 0;
		}

		public override bool Contains(string value)
		{
			return IndexOf(value) >= 0;
		}

		public override void CopyTo(Array array, int index)
		{
			((ICollection)items).CopyTo(array, index);
		}

		public override int Count
		{
			get { return items.Count; }
		}

		public override IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		public override int IndexOf(object value)
		{
			return items.IndexOf(value as OleDbParameter);
		}

		public override int IndexOf(string parameterName)
		{
			for (int i = 0; i < items.Count; i++)
			{
				if (string.Equals(items[i].ParameterName, parameterName, StringComparison.OrdinalIgnoreCase))
				{
					return i;
				}
			}
			return -1;
		}

		public override void Insert(int index, object value)
		{
			items.Insert(index, Validate(value));
		}

		public override bool IsFixedSize
		{
			get { return false; }
		}

		public override bool IsReadOnly
		{
			get { return false; }
		}

		public override bool IsSynchronized
		{
			get { return false; }
		}

		public override void Remove(object value)
		{
			// A value not in the collection gives RemoveAt an index of -1, so the list throws
			// ArgumentOutOfRangeException here, where the provider's collection throws
			// ArgumentException.
			RemoveAt(IndexOf(value));
		}

		public override void RemoveAt(int index)
		{
			items[index].Parent = null;
			items.RemoveAt(index);
		}

		public override void RemoveAt(string parameterName)
		{
			RemoveAt(IndexOfExisting(parameterName));
		}

		public override object SyncRoot
		{
			get { return ((ICollection)items).SyncRoot; }
		}

		protected override DbParameter GetParameter(int index)
		{
			return items[index];
		}

		protected override DbParameter GetParameter(string parameterName)
		{
			return items[IndexOfExisting(parameterName)];
		}

		protected override void SetParameter(int index, DbParameter value)
		{
			items[index].Parent = null;
			items[index] = Validate(value);
		}

		protected override void SetParameter(string parameterName, DbParameter value)
		{
			SetParameter(IndexOfExisting(parameterName), value);
		}

		private int IndexOfExisting(string parameterName)
		{
			int index = IndexOf(parameterName);
			if (index < 0)
			{
				throw new IndexOutOfRangeException("An OleDbParameter with ParameterName '" + parameterName
					+ "' is not contained by this OleDbParameterCollection.");
			}
			return index;
		}

		/// <summary>
		/// As with the provider's collection: a missing parameter, one of another kind, or one that
		/// already belongs to a collection is refused.
		/// </summary>
		private OleDbParameter Validate(object value)
		{
			if (value == null)
			{
				throw new ArgumentNullException("value", "The OleDbParameterCollection only accepts non-null OleDbParameter type objects.");
			}
			OleDbParameter parameter = value as OleDbParameter;
			if (parameter == null)
			{
				throw new InvalidCastException("The OleDbParameterCollection only accepts non-null OleDbParameter type objects, not "
					+ value.GetType().Name + " objects.");
			}
			if (parameter.Parent != null && parameter.Parent != this)
			{
				throw new ArgumentException("The OleDbParameter is already contained by another OleDbParameterCollection.");
			}
			if (parameter.Parent == this && items.Contains(parameter))
			{
				throw new ArgumentException("The OleDbParameter is already contained by this OleDbParameterCollection.");
			}
			// A parameter with an empty ParameterName stays unnamed in this stub, unlike the
			// provider's collection, which names it Parameter1, Parameter2 and so on as it is
			// added.
			parameter.Parent = this;
			return parameter;
		}
	}
}
