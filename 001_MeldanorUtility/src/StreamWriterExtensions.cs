using System;
using System.IO;
using System.Reflection;

namespace Meldanor.Utility
{
    public static class StreamWriterExtensions
    {
        // https://github.com/dotnet/coreclr/blob/master/src/System.Private.CoreLib/shared/System/IO/StreamWriter.cs
        // StreamWriter's `byte[]` buffer `Buffer` does NOT grow. The buffer & size are set in the CTOR and never change.
        //       private byte[] _byteBuffer;
        //       internal int _byteLen;
        //       private int _bytePos;
        // StreamWriter(Stream, Encoding, int, bool) CTOR
        //       if (bufferSize < MinBufferSize) bufferSize = MinBufferSize; // = 128
        //       Init(stream, encoding, bufferSize, leaveOpen);
        // private void Init(Stream? streamArg, Encoding? encodingArg, int bufferSize, bool shouldLeaveOpen)
        //       _byteBuffer = new byte[bufferSize];
        //       _byteLen = bufferSize;
        // CharacterBufferSize has a min.
        //       private const int MinBufferSize = 128
        //       const int MIN_BUFFER_SIZE = 128

        // char[] CharBuffer // = _byteBuffer.Length / MaxBytesPerChar
        // int CharPos

        const string _charLenFieldName_Net48 = "charLen";
        const string _charLenFieldName_NetCore5 = "_charLen";

        const string _charPosFieldName_Net48 = "charPos";
        const string _charPosFieldName_NetCore5 = "_charPos";

        static readonly Func<StreamWriter, int> _getCharLen = FieldInfoExtensions.CreateFieldGetter<StreamWriter, int>(new[] { _charLenFieldName_Net48, _charLenFieldName_NetCore5 }, BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly Func<StreamWriter, int> _getCharPos = FieldInfoExtensions.CreateFieldGetter<StreamWriter, int>(new[] { _charPosFieldName_Net48, _charPosFieldName_NetCore5 }, BindingFlags.Instance | BindingFlags.NonPublic);

        public static bool TryGetCharBufferInfo(this StreamWriter streamWriter, out int charBufferLength, out int charBufferPosition)
        {
            if (streamWriter == null)
                throw new ArgumentNullException(nameof(streamWriter));
            if (CanGetCharBufferIndex && CanGetCharBufferSize)
            {
                charBufferLength = GetCharBufferSize(streamWriter);
                charBufferPosition = GetCharBufferIndex(streamWriter);
                return true;
            }
            else
            {
                charBufferLength = 0;
                charBufferPosition = 0;
                return false;
            }
        }

        static bool CanGetCharBufferSize => _getCharLen != null;

        static int GetCharBufferSize(this StreamWriter streamWriter)
        {
            if (_getCharLen is null)
                throw new InvalidOperationException($"Cannot use {nameof(GetCharBufferSize)}. Could not reflect `{nameof(StreamWriter)}.{_charLenFieldName_Net48}` or `{_charLenFieldName_NetCore5}` field.");
            if (streamWriter == null)
                throw new ArgumentNullException(nameof(streamWriter));
            return _getCharLen(streamWriter);
        }

        static bool CanGetCharBufferIndex => _getCharPos != null;

        static int GetCharBufferIndex(this StreamWriter streamWriter)
        {
            if (_getCharPos is null)
                throw new InvalidOperationException($"Cannot use {nameof(GetCharBufferIndex)}. Could not reflect `{nameof(StreamWriter)}.{_charPosFieldName_Net48}` or `{_charPosFieldName_NetCore5}` field.");
            if (streamWriter == null)
                throw new ArgumentNullException(nameof(streamWriter));
            return _getCharPos(streamWriter);
        }
    }
}
