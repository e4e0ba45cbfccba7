/*
 * Deserializes an XML string into T with XmlSerializer. When parsing fails it returns default(T),
 * after logging the error locally and to the external log together with the file name.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using com.elroria.ggLog;
using com.elroria.externalLogging.vos;
using UnityEngine;

namespace com.elroria.actionRTS.entities.utils
{
	public class BalancingXmlLoader<T>
	{
		private string fileName;

		public T Load(string xmlStr,string xmlfileName)
		{
			// Kept in a field so that the error handlers can put the file name into the external
			// log entry.
			fileName = xmlfileName;
			T loadedObj = default(T);

			try
			{
				XmlSerializer serializer = new XmlSerializer(typeof(T));
				XmlReader reader = XmlReader.Create(new StringReader(xmlStr));
				loadedObj = (T)serializer.Deserialize(reader);       
			}
			catch (FormatException exception)
			{
				DispatchFormatExceptionError(exception);
			}
			catch (Exception exception)
			{
				DispatchUnknownError(exception);
			}
			return loadedObj;
		}

        private void DispatchFormatExceptionError(FormatException exception)
		{
			string debugInformation = "System.FormatException happened while parsing the Item XML file." + exception;
			Debug.LogError(debugInformation);
			GGLog.LogToSplunk(new ExtLogVO("2000", "2001", fileName));
		}

		private void DispatchUnknownError(Exception exception)
		{
			string debugInformation = "Error while parsing the XML file. Does it contain <emptyNodes/>?" + exception;
			Debug.LogError(debugInformation);
			GGLog.LogToSplunk(new ExtLogVO("2000", "0000", fileName));
		}

	}
}
