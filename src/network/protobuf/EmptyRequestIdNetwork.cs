/*
 * Wraps a raw byte array as an IProtoBuf message without parsing it: ToBytes returns the held
 * bytes and ToObject stores the given buffer. RequestId always reads 0 and ignores writes, and
 * ToString returns CommandName.
 */
namespace com.elroria.network.protobuf
{
	using SilentOrbit.ProtocolBuffers;
	
	public class EmptyRequestIdNetwork : IServerParam, IProtoBuf
	{
		private byte[] _msg;
		public string CommandName;
		
		public EmptyRequestIdNetwork()
		{
			CommandName = string.Empty;
			_msg = new byte[0];
		}
		
		public EmptyRequestIdNetwork(byte[] msg)
		{
			CommandName = string.Empty;
			_msg = msg;
		}
		
		public IProtoBuf ToObject(byte[] buffer)
		{
			_msg = buffer;
			return this;
		}
		
		public byte[] ToBytes()
		{
			return (_msg);
		}
		
		public int RequestId
		{
			set { }
			get { return (0); }
		}
		
		public override string ToString()
		{
			return (CommandName);
		}
	}
}
