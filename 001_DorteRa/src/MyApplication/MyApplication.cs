/*
 * Static helpers for the application: message boxes captioned with the product name, an
 * append-only err.log in the startup folder, and pre-generation of an XmlSerializers assembly.
 * Error boxes write the exception to the log before showing it. The CreateXmlSerializers overloads
 * lead a single type or an array, with an assembly or a path, down to the path-based overload.
 * That overload rebuilds the serializer file when the executable is newer than it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace MyApplication
{
	public class MyApplication
	{
		public static void Message(System.Exception err)
		{
			Message(err.Message, err);
		}
		public static void Message(string message, System.Exception err)
		{
			System.Windows.Forms.MessageBox.Show
				(
					message,
					System.Windows.Forms.Application.ProductName,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Information
				);
		}
		/// <summary>
		/// The log gets the full ToString text, stack trace included, while the box shows only the
		/// message.
		/// </summary>
		public static void ErrorMessage(System.Exception err)
		{
			WriteLog(err);
			System.Windows.Forms.MessageBox.Show
				(
					err.Message,   
					System.Windows.Forms.Application.ProductName,   
					System.Windows.Forms.MessageBoxButtons.OK,   
					System.Windows.Forms.MessageBoxIcon.Error
				);
		}
		public static void ErrorMessage(string message, System.Exception err)
		{
			WriteLog(err);
			System.Windows.Forms.MessageBox.Show
				(
					message + "\r\n" + err.Message,
					System.Windows.Forms.Application.ProductName,   
					System.Windows.Forms.MessageBoxButtons.OK,   
					System.Windows.Forms.MessageBoxIcon.Error
				);
		}
		public static void WriteLog(System.Exception err)
		{
			WriteLog(err.ToString());
		}
		/// <summary>
		/// Appends the current time, then the message, each ending in CRLF. Any exception while
		/// opening or writing is swallowed, so logging does not raise.
		/// </summary>
		public static void WriteLog(string message)
		{
			try
			{
				using(StreamWriter w = 
						  new StreamWriter(System.Windows.Forms.Application.StartupPath + @"\err.log", true))
				{
					w.Write(DateTime.Now.ToString() + "\r\n" + message + "\r\n");
				}
			}
			catch(Exception) {}
		}

		public static void CreateXmlSerializers(Type type)
		{
			if(type == null) throw new ArgumentNullException("type");
			CreateXmlSerializers(new Type[]{type});
		}
        public static void CreateXmlSerializers(Type[] types)
        {
            if(types == null || types.Length == 0 || types[0] == null)
                throw new ArgumentNullException("types");
            // Only the first type's assembly names the output file.
            CreateXmlSerializers(System.Reflection.Assembly.GetAssembly(types[0]), types);
        }
        public static void CreateXmlSerializers(System.Reflection.Assembly assembly, Type type)
        {
            CreateXmlSerializers(assembly, new Type[] { type });
        }
        public static void CreateXmlSerializers(string path, Type type)
        {
            CreateXmlSerializers(path, new Type[] { type });
        }
        public static void CreateXmlSerializers(Assembly assembly, Type[] types)
        {
			if(types == null)
				throw new ArgumentNullException("types");
			if(assembly == null)
				throw new ArgumentNullException("assembly");

            // Example: an assembly named App gives App.XmlSerializers.dll in the startup folder.
            string path = System.Windows.Forms.Application.StartupPath + @"\" +
                assembly.GetName().Name + ".XmlSerializers.dll";
            CreateXmlSerializers(path, types);
        }
        public static void CreateXmlSerializers(string path, Type[] types)
        {
			if(types == null)
				throw new ArgumentNullException("types");
			if(string.IsNullOrEmpty(path))
				throw new ArgumentNullException("assembly");

			// A serializer file older than the executable is treated as stale and deleted, so the
			// next block regenerates it.
			if(File.Exists(path))
			{
				try
				{
					if(File.GetLastWriteTime(System.Windows.Forms.Application.ExecutablePath) > 
									File.GetLastWriteTime(path))
					{
						File.Delete(path);
					}
				}
				catch(IOException err)
				{
					throw new MySettingException("古いSerializerの削除に失敗しました。", err);
                }
            }
		
			// Reached both when the file never existed and when it was just deleted.
			if(!File.Exists(path))
			{
				try
				{
					List<System.Xml.Serialization.XmlMapping> list = new List<System.Xml.Serialization.XmlMapping>();
					foreach(Type type in types)
					{
						// Builds one mapping per type, in the same order as types.
						list.Add(new System.Xml.Serialization.XmlReflectionImporter().ImportTypeMapping(type));
					}
					System.CodeDom.Compiler.CompilerParameters param = new System.CodeDom.Compiler.CompilerParameters();
					param.GenerateInMemory = false;
					param.IncludeDebugInformation = false;
					param.OutputAssembly = path;
					// Temporary compiler files go to the current directory and are not kept.
					param.TempFiles = new System.CodeDom.Compiler.TempFileCollection(Environment.CurrentDirectory, false);
					param.ReferencedAssemblies.AddRange(new string[]{});
					System.Xml.Serialization.XmlSerializer.GenerateSerializer(
						types, list.ToArray(), param);
				}
				catch(InvalidOperationException err)
				{
					// Failures of mapping or generation that raise InvalidOperationException
					// become MySettingException.
					throw new MySettingException("Serializerの作成に失敗しました。", err);
				}
			}
        }
	}
}
