/*
 * Wraps a stream and forwards each overridden member, capability flags included, straight to the
 * wrapped subject, so a subclass can override single members while the rest pass through. The one
 * added rule is ownership: disposing the proxy disposes the subject only when leaveOpen was false.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Meldanor.Utility
{
	/// <summary>
	/// Proxies Stream implementation to inner Stream
	/// </summary>
	/// <typeparam name="TStream">Subject</typeparam>
	public class ProxyStream<TStream> : Stream
		where TStream : Stream
	{
		public ProxyStream( TStream stream, Boolean leaveOpen )
		{
			// A null stream is rejected here, so every forwarding member can use Subject without a
			// check.
			this.Subject   = stream ?? throw new ArgumentNullException( nameof( stream ) );
			this.LeaveOpen = leaveOpen;
		}

		public TStream Subject { get; }
		public Boolean LeaveOpen { get; }

		public override Boolean CanRead  => this.Subject.CanRead;
		public override Boolean CanSeek  => this.Subject.CanSeek;
		public override Boolean CanWrite => this.Subject.CanWrite;
		public override Int64   Length   => this.Subject.Length;

		public override Int64 Position
		{
			get => this.Subject.Position;
			set => this.Subject.Position = value;
		}

		public override void  Flush() => this.Subject.Flush();
		public override Int32 Read( Byte[] buffer, Int32 offset, Int32 count ) => this.Subject.Read( buffer, offset, count );
		public override void  Write( Byte[] buffer, Int32 offset, Int32 count ) => this.Subject.Write( buffer, offset, count );
		public override Int64 Seek( Int64 offset, SeekOrigin origin ) => this.Subject.Seek( offset, origin );
		public override void  SetLength( Int64 value ) => this.Subject.SetLength( value );

		public override Task       FlushAsync( CancellationToken cancellationToken ) => this.Subject.FlushAsync( cancellationToken );
		public override Task<Int32> ReadAsync( Byte[] buffer, Int32 offset, Int32 count, CancellationToken cancellationToken ) => this.Subject.ReadAsync( buffer, offset, count, cancellationToken );
		/// <summary>
		/// The Memory-based overloads are forwarded as well, so the subject's own implementations
		/// run instead of the base Stream fallbacks that go through byte arrays.
		/// </summary>
		public override ValueTask<Int32> ReadAsync( Memory<Byte> buffer, CancellationToken cancellationToken = default ) => this.Subject.ReadAsync( buffer, cancellationToken );
		public override Task       WriteAsync( Byte[] buffer, Int32 offset, Int32 count, CancellationToken cancellationToken ) => this.Subject.WriteAsync( buffer, offset, count, cancellationToken );
		public override ValueTask  WriteAsync( ReadOnlyMemory<Byte> buffer, CancellationToken cancellationToken = default ) => this.Subject.WriteAsync( buffer, cancellationToken );

		protected override void Dispose( Boolean disposing )
		{
			// When disposing is false, the subject is never touched. base.Dispose is called in
			// every case.
			if( disposing && !this.LeaveOpen )
			{
				this.Subject.Dispose();
			}
			base.Dispose( disposing );
		}
	}
}
