// Stands in for ExitGames' Protocol: big-endian ints and shorts at an offset, and typed values (null, int, short, string, bytes) to bytes and back.
using System;
using System.IO;
using System.Text;

namespace ExitGames.Client.Photon
{
    public static class Protocol
    {
        public static void Serialize(int _value, byte[] _target, ref int _offset)
        {
            _target[_offset++] = (byte)(_value >> 24);
            _target[_offset++] = (byte)(_value >> 16);
            _target[_offset++] = (byte)(_value >> 8);
            _target[_offset++] = (byte)_value;
        }

        public static void Serialize(short _value, byte[] _target, ref int _offset)
        {
            _target[_offset++] = (byte)(_value >> 8);
            _target[_offset++] = (byte)_value;
        }

        public static void Deserialize(out int _value, byte[] _source, ref int _offset)
        {
            _value = _source[_offset] << 24 | _source[_offset + 1] << 16 | _source[_offset + 2] << 8 | _source[_offset + 3];
            _offset += 4;
        }

        public static void Deserialize(out short _value, byte[] _source, ref int _offset)
        {
            _value = (short)(_source[_offset] << 8 | _source[_offset + 1]);
            _offset += 2;
        }

        public static byte[] Serialize(object _obj)
        {
            byte[] payload;
            byte code;
            int offset = 0;
            switch (_obj)
            {
                case null:
                    return new byte[] { (byte)'*' };
                case int i:
                    code = (byte)'i';
                    payload = new byte[4];
                    Serialize(i, payload, ref offset);
                    break;
                case short s:
                    code = (byte)'k';
                    payload = new byte[2];
                    Serialize(s, payload, ref offset);
                    break;
                case string str:
                    code = (byte)'s';
                    payload = Sized(Encoding.UTF8.GetBytes(str));
                    break;
                case byte[] bytes:
                    code = (byte)'x';
                    payload = Sized(bytes);
                    break;
                // Only these five cases are written; the Photon library's protocol also writes
                // types such as bool, byte, float, long, arrays and Hashtable, which throw here.
                default:
                    throw new NotSupportedException("Protocol cannot serialize " + _obj.GetType());
            }
            byte[] result = new byte[1 + payload.Length];
            result[0] = code;
            payload.CopyTo(result, 1);
            return result;
        }

        public static object Deserialize(byte[] _data)
        {
            int offset = 1;
            switch ((char)_data[0])
            {
                case '*':
                    return null;
                case 'i':
                    Deserialize(out int i, _data, ref offset);
                    return i;
                case 'k':
                    Deserialize(out short s, _data, ref offset);
                    return s;
                case 's':
                    return Encoding.UTF8.GetString(Unsized(_data));
                case 'x':
                    return Unsized(_data);
                default:
                    throw new InvalidDataException("Protocol cannot read type code " + _data[0]);
            }
        }

        static byte[] Sized(byte[] _bytes)
        {
            byte[] result = new byte[4 + _bytes.Length];
            int offset = 0;
            Serialize(_bytes.Length, result, ref offset);
            _bytes.CopyTo(result, offset);
            return result;
        }

        static byte[] Unsized(byte[] _data)
        {
            int offset = 1;
            Deserialize(out int length, _data, ref offset);
            if (length < 0 || length > _data.Length - offset)
            {
                throw new InvalidDataException("Protocol length " + length + " exceeds the data");
            }
            byte[] result = new byte[length];
            Array.Copy(_data, offset, result, 0, length);
            return result;
        }
    }
}
