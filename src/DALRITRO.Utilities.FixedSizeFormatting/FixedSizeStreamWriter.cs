using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DALRITRO.Utilities.FixedSizeFormatting
{
    /// <summary>
    /// Fixed Size virsion of StreamWriter
    /// </summary>
    /// <typeparam name="T">Fixed Size Deocumented type</typeparam>
    public class FixedSizeStreamWriter<T> : StreamWriter where T : class
    {
        #region .ctor and .cctor

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedSizeStreamWriter&lt; T&gt;"/> class.
        /// </summary>
        /// <param name="stream">The stream.</param>
        public FixedSizeStreamWriter(Stream stream)
            : base(stream) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedSizeStreamWriter&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="encoding">The encoding.</param>
        public FixedSizeStreamWriter(Stream stream, Encoding encoding)
            : base(stream, encoding) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedSizeStreamWriter&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="path">The path.</param>
        public FixedSizeStreamWriter(string path)
            : base(path) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedSizeStreamWriter&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="append">if set to <c>true</c> [append].</param>
        public FixedSizeStreamWriter(string path, bool append)
            : base(path, append) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedSizeStreamWriter&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="append">if set to <c>true</c> [append].</param>
        /// <param name="encoding">The encoding.</param>
        public FixedSizeStreamWriter(string path, bool append, Encoding encoding)
            : base(path, append, encoding) { }

        #endregion

        #region Public virtual Methods
        /// <summary>
        /// Writes The Whole IEnumerable&lt;T&gt;
        /// </summary>
        /// <param name="data">The data.</param>
        public virtual void Write(IEnumerable<T> data)
        {
            // Each row goes through the virtual WriteLine, so a header-aware subclass writes its
            // header before the first row.
            data.ForEach(dataRow => WriteLine(dataRow));

            // Only the whole-collection write flushes; single WriteLine calls leave data buffered.
            this.Flush();

        }

        /// <summary>
        /// Writes The Specific Row of Data
        /// </summary>
        /// <param name="dataRow">The data row.</param>
        public virtual void WriteLine(T dataRow)
        {
            MemoryStream s = new MemoryStream();
            // The serializer encodes with its own Encoding (ASCII unless changed), and the bytes
            // are decoded here with the writer's encoding.
            FixedSizeContractSerializer.Serialize(s, dataRow);
            // Calls the string overload, which appends the line terminator after each record.
            this.WriteLine(this.Encoding.GetString(s.ToArray()));
        }

        #endregion
    }

    /// <summary>
    /// Fixed Size StreamWriter With Header Support
    /// </summary>
    /// <typeparam name="T">Documented Fixed Size Type</typeparam>
    /// <typeparam name="H">Documneted Fixed Size Header Type</typeparam>
    public class FixedSizeStreamWriter<T, H> : FixedSizeStreamWriter<T>
        where T : class
        where H : class
    {
        #region .ctor and .cctor

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedSizeStreamWriter&lt;T,H&gt;"/> class.
        /// </summary>
        /// <param name="stream">The stream.</param>
        public FixedSizeStreamWriter(Stream stream) : base(stream) { mPath = (stream as FileStream)?.Name; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedSizeStreamWriter&lt;T,H&gt;"/> class.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <param name="encoding">The encoding.</param>
        public FixedSizeStreamWriter(Stream stream, Encoding encoding) : base(stream, encoding) { mPath = (stream as FileStream)?.Name; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedSizeStreamWriter&lt;T,H&gt;"/> class.
        /// </summary>
        /// <param name="path">The path.</param>
        public FixedSizeStreamWriter(string path) : base(path) { mPath = path; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedSizeStreamWriter&lt;T,H&gt;"/> class.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="append">if set to <c>true</c> [append].</param>
        public FixedSizeStreamWriter(string path, bool append) : base(path, append) { mPath = path; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedSizeStreamWriter&lt;T,H&gt;"/> class.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="append">if set to <c>true</c> [append].</param>
        /// <param name="encoding">The encoding.</param>
        public FixedSizeStreamWriter(string path, bool append, Encoding encoding) : base(path, append, encoding) { mPath = path; }
        #endregion

        #region Public Properties
        private H mHeader;
        /// <summary>
        /// Gets or sets the first line of this writer..
        /// </summary>
        /// <value> The header.</value>
        public H Header
        {
            get { return mHeader; }
            set { mHeader = value; }
        }

        private HeaderMode mHeaderMode;
        /// <summary>
        /// Gets or sets the header mode.
        /// </summary>
        /// <value> The header mode.</value>
        public HeaderMode HeaderMode
        {
            get { return mHeaderMode; }
            set { mHeaderMode = value; }
        }
        #endregion

        #region Overriden Methods
        public override void Write(IEnumerable<T> data)
        {
            WriteHeader();
            // Rows go through the overridden WriteLine, where WriteHeader returns at once because
            // the header is already written.
            base.Write(data);
        }

        public override void WriteLine(T dataRow)
        {
            WriteHeader();
            base.WriteLine(dataRow);
        }
        #endregion

        /// <summary>
        /// Writes the header once, before the first record: as the first line,
        /// or into the data file's path with ".header" appended.
        /// </summary>
        private void WriteHeader()
        {
            if (mHeaderWritten)
                return;
            // The flag is set before writing, so a header write that fails is not retried on the
            // next record.
            mHeaderWritten = true;

            MemoryStream s = new MemoryStream();
            // The header uses the same serializer path as a record.
            FixedSizeContractSerializer.Serialize(s, mHeader);
            var header = this.Encoding.GetString(s.ToArray());
            if (HeaderMode == HeaderMode.SeperateFile)
            {
                if (mPath == null)
                    throw new InvalidOperationException("A separate header file needs the data file's path");
                // Always overwrites the header file, even if the data file was opened for append.
                using (var headerWriter = new StreamWriter(mPath + ".header", false, this.Encoding))
                {
                    headerWriter.WriteLine(header);
                }
            }
            else
            {
                // This is the string overload, not WriteLine(T), so the header doesn't recurse
                // back into WriteHeader.
                this.WriteLine(header);
            }
        }

        #region Protected fields
        protected string mPath = null;
        #endregion

        #region private fields
        private bool mHeaderWritten = false;
        #endregion
    }
}
