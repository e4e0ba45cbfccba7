/*
 * Serialises subclasses to and from a Thrift protocol by reflection. Layout resolves a subclass's
 * FieldNames to properties once per runtime type and caches them in a shared, locked dictionary.
 * Write, Read and ToString all use that array, so a property's position fixes its field id. TypeOf
 * maps each property type to a Thrift type in both directions, which lets Read skip a field whose
 * id or type does not match.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Thrift.Protocol;

namespace Core.Tracking
{
	/// <summary>
	/// Base of the tracking event structs: a Thrift struct whose fields are the public
	/// properties listed by the event, numbered 1, 2, ... in list order. int and enum
	/// properties travel as i32, long as i64, bool, double and string as themselves; a null
	/// string is left out.
	/// </summary>
	public abstract class ThriftEvent : TBase
	{
		private static readonly Dictionary<Type, PropertyInfo[]> Layouts = new Dictionary<Type, PropertyInfo[]>();

		/// <summary>
		/// The property names in field-number order.
		/// </summary>
		protected abstract string[] FieldNames { get; }

		public void Write(TProtocol oprot)
		{
			PropertyInfo[] fields = Layout();
			oprot.WriteStructBegin(new TStruct(GetType().Name));
			for (short i = 0; i < fields.Length; i++)
			{
				object value = fields[i].GetValue(this, null);
				// Only a null string is skipped: ints, enums and other value types come back
				// boxed, so they are always written, even when 0.
				if (value == null)
					continue;
				TType type = TypeOf(fields[i].PropertyType);
				oprot.WriteFieldBegin(new TField(fields[i].Name, type, (short)(i + 1)));
				switch (type)
				{
					// Convert.ToInt32 handles enums as well as int, writing the enum's underlying
					// number, e.g. StoreType.AMAZON as 3.
					case TType.I32: oprot.WriteI32(Convert.ToInt32(value)); break;
					case TType.I64: oprot.WriteI64((long)value); break;
					case TType.Bool: oprot.WriteBool((bool)value); break;
					case TType.Double: oprot.WriteDouble((double)value); break;
					default: oprot.WriteString((string)value); break;
				}
				oprot.WriteFieldEnd();
			}
			oprot.WriteFieldStop();
			oprot.WriteStructEnd();
		}

		public void Read(TProtocol iprot)
		{
			PropertyInfo[] fields = Layout();
			iprot.ReadStructBegin();
			while (true)
			{
				TField field = iprot.ReadFieldBegin();
				if (field.Type == TType.Stop)
					break;
				int index = field.ID - 1;
				// Ids outside 1 to the field count, or a wire type unlike the property's, are
				// skipped, and the property keeps its current value. Data from a longer or changed
				// field list therefore still reads.
				if (index < 0 || index >= fields.Length || TypeOf(fields[index].PropertyType) != field.Type)
				{
					TProtocolUtil.Skip(iprot, field.Type);
				}
				else
				{
					Type propertyType = fields[index].PropertyType;
					object value;
					switch (field.Type)
					{
						case TType.I32:
							int number = iprot.ReadI32();
							// Enum.ToObject does not check the number, so a value with no named
							// member is stored as is.
							value = propertyType.IsEnum ? Enum.ToObject(propertyType, number) : (object)number;
							break;
						case TType.I64: value = iprot.ReadI64(); break;
						case TType.Bool: value = iprot.ReadBool(); break;
						case TType.Double: value = iprot.ReadDouble(); break;
						default: value = iprot.ReadString(); break;
					}
					fields[index].SetValue(this, value, null);
				}
				iprot.ReadFieldEnd();
			}
			iprot.ReadStructEnd();
		}

		public override string ToString()
		{
			List<string> parts = new List<string>();
			foreach (PropertyInfo field in Layout())
				parts.Add(field.Name + ": " + field.GetValue(this, null));
			return GetType().Name + "(" + string.Join(", ", parts.ToArray()) + ")";
		}

		private PropertyInfo[] Layout()
		{
			Type type = GetType();
			lock (Layouts)
			{
				PropertyInfo[] fields;
				// FieldNames is resolved only on the first use per type. A misspelled name throws
				// InvalidOperationException before anything is cached, so every later call throws
				// again.
				if (!Layouts.TryGetValue(type, out fields))
				{
					string[] names = FieldNames;
					fields = new PropertyInfo[names.Length];
					for (int i = 0; i < names.Length; i++)
					{
						fields[i] = type.GetProperty(names[i], BindingFlags.Public | BindingFlags.Instance);
						if (fields[i] == null)
							throw new InvalidOperationException(type.Name + " has no property " + names[i]);
					}
					Layouts[type] = fields;
				}
				return fields;
			}
		}

		private static TType TypeOf(Type type)
		{
			if (type == typeof(int) || type.IsEnum) return TType.I32;
			if (type == typeof(long)) return TType.I64;
			if (type == typeof(bool)) return TType.Bool;
			if (type == typeof(double)) return TType.Double;
			if (type == typeof(string)) return TType.String;
			throw new NotSupportedException("No Thrift type for " + type);
		}
	}
}
