// A stand-in for Unity's networking: the sync-var state and its byte encoding, with no transport.
using System;
using System.IO;

namespace UnityEngine.Networking {
	public class NetworkBehaviour : MonoBehaviour {
		// Set by the host on the player this machine controls.
		public bool isLocalPlayer;
		public uint syncVarDirtyBits { get; private set; }

		protected void SetSyncVar<T>(T value, ref T fieldValue, uint dirtyBit) {
			fieldValue = value;
			syncVarDirtyBits |= dirtyBit;
		}

		public virtual bool OnSerialize(NetworkWriter writer, bool initialState) {
			return false;
		}

		public virtual void OnDeserialize(NetworkReader reader, bool initialState) {
		}
	}

	public class NetworkWriter {
		BinaryWriter writer = new BinaryWriter(new MemoryStream());

		public void Write(float value) {
			writer.Write(value);
		}

		// A variable-length integer: seven bits a byte.
		public void WritePackedUInt32(uint value) {
			writer.Write7BitEncodedInt((int)value);
		}

		public byte[] ToArray() {
			return ((MemoryStream)writer.BaseStream).ToArray();
		}
	}

	public class NetworkReader {
		BinaryReader reader;

		public NetworkReader(byte[] buffer) {
			reader = new BinaryReader(new MemoryStream(buffer));
		}

		public float ReadSingle() {
			return reader.ReadSingle();
		}

		public uint ReadPackedUInt32() {
			return (uint)reader.Read7BitEncodedInt();
		}
	}

	public class SyncVarAttribute : Attribute {
	}
}
