/*
 * Reads and writes pattern files and exports pictures. A pattern file is one SerializableStruct
 * holding the polygon and drawing scheme, written and read with BinaryFormatter. Reading goes
 * through a binder that refuses types outside a short list, so a file naming other types fails
 * with SerializationException. Images are written with Bitmap.Save.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace PolyGo
{
	public class FileHandling
    {
		private FileHandling()
		{
		}
		
		public static void SaveFile(string fileName, Polygon polygon, DrawingScheme drawingScheme)
		{
			SerializableStruct serializableStruct = new SerializableStruct(polygon, drawingScheme);

		   Stream stream = File.Create(fileName);

		   BinaryFormatter formatter = new BinaryFormatter();
		   formatter.Serialize(stream, serializableStruct);
		   stream.Close();			
		}
		
		/// <summary>
		/// Only the format strings bmp and jpg write anything; any other value returns without
		/// creating a file.
		/// </summary>
		public static void SaveFile(string fileName, Bitmap bitmap, string format)
		{
			if (format == "bmp")
				bitmap.Save(fileName, ImageFormat.Bmp);
			else if (format == "jpg")
				bitmap.Save(fileName, ImageFormat.Jpeg);
		}
		
		public static void OpenFile(string fileName, ref Polygon polygon, ref DrawingScheme drawingScheme)
		{
			SerializableStruct serializableStruct;

			using (Stream stream = File.OpenRead(fileName))
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Binder = new PolyFileBinder();
				serializableStruct = (SerializableStruct)formatter.Deserialize(stream);
			}

            // The loaded polygon passes through Polygon's copy constructor; both results replace
            // the caller's references through ref.
            polygon = new Polygon(serializableStruct.polygon);
			
			drawingScheme = new DrawingScheme(serializableStruct.drawingScheme.NumSides);
			drawingScheme = serializableStruct.drawingScheme;
		}

		private sealed class PolyFileBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = Type.GetType(typeName + ", " + assemblyName, false);

				if (type == null || !IsAllowed(type))
					throw new SerializationException("Unexpected type in file: " + typeName);

				return type;
			}

			/// <summary>
			/// Accepted types are those from this program's assembly, primitives, strings, and
			/// value types from the assembly defining Color, such as PointF. Arrays and
			/// List&lt;T&gt; are accepted when their element types are, checked recursively.
			/// </summary>
			private static bool IsAllowed(Type type)
			{
				if (type.IsArray)
					return IsAllowed(type.GetElementType());

				if (type.IsGenericType)
				{
					if (type.GetGenericTypeDefinition() != typeof(List<>))
						return false;

					foreach (Type argument in type.GetGenericArguments())
						if (!IsAllowed(argument))
							return false;

					return true;
				}

				return type.Assembly == typeof(SerializableStruct).Assembly ||
					type.IsPrimitive || type == typeof(string) ||
					(type.IsValueType && type.Assembly == typeof(Color).Assembly);
			}
		}
	}
}
