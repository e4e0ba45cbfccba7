/*
 * Asset storing folder paths for protobuf code generation. Only the root is resolved against the
 * project's Assets folder. The other parts are returned exactly as they were serialized.
 */
using System;
using System.IO;
using UnityEngine;

// ReSharper disable InconsistentNaming
// ReSharper disable FieldCanBeMadeReadOnly.Local
// ReSharper disable FieldCanBeMadeReadOnly.Global
// ReSharper disable ConvertToAutoProperty

namespace com.elroria.actionRTS.configurations {
	[Serializable]
	public class ProtoBufGeneratorConfiguration : ScriptableObject {

		[SerializeField] private string protoPathRoot;

		[SerializeField] private string pathPartProtoClasses;
		[SerializeField] private string pathPartEnums;
		[SerializeField] private string pathPartSerializer;
		[SerializeField] private string pathUtils;

		/// <summary>
		/// Path.Combine prefixes Application.dataPath. If protoPathRoot is already an absolute
		/// path, Path.Combine returns it unchanged.
		/// </summary>
		public string ProtoPathRoot { get { return Path.Combine(Application.dataPath, protoPathRoot); } }

		public string PathPartProtoClasses { get { return pathPartProtoClasses; } }
		public string PathPartSerializer { get { return pathPartSerializer; } }
		public string PathPartEnums { get { return pathPartEnums; } }

		public string PathUtils { get { return pathUtils; } }
	}
}
