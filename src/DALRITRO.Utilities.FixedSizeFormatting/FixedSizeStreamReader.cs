using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DALRITRO.Utilities.FixedSizeFormatting
{
    /// <summary>
    /// Deserializes streams to obejct
    /// </summary>
    /// <typeparam name="T">Fixed Size Document Type</typeparam>
    public class FixedSizeStreamReader<T> : StreamReader where T : class
    {

        #region .ctor and .cctor

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedSizeStreamReader&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="stream">The stream.</param>
        public FixedSizeStreamReader(Stream stream) : base(stream) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedSizeStreamReader&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="path">The path.</param>
        public FixedSizeStreamReader(String path) : base(path) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedSizeStreamReader&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="encoding">The encoding.</param>
        public FixedSizeStreamReader(String path, Encoding encoding) : base(path, encoding) { }


        #endregion

        /// <summary>
        /// Reads to end.
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerable<T> ReadToEnd()
        {
            List<T> list = new List<T>();
            // Each line is one record; ReadLine is virtual, so a header-aware subclass gets its
            // header loaded first.
            while (!this.EndOfStream)
            {
                list.Add(ReadLine());
            }

            return list;
        }

        /// <summary>
        /// Reads a line of characters from the current stream and returns the data as a string.
        /// </summary>
        /// <returns></returns>
        public virtual T ReadLine()

        {
            var line = base.ReadLine();
            // Null means end of stream.
            if (line == null)
                return null;
            // The line is turned back into bytes with the reader's encoding; the serializer
            // decodes them with its own Encoding.
            var buffer = CurrentEncoding.GetBytes(line);
            return FixedSizeContractSerializer.Deserialize<T>(new MemoryStream(buffer));
        }

        protected String ReadLineAsString()
        {
            // Reads raw text, bypassing the record-parsing ReadLine override, so a header line is
            // not parsed as a record.
            return base.ReadLine();
        }

    }


    /// <summary>
    /// Reads a fixed size stream with support to headers
    /// </summary>
    /// <typeparam name="T">Fixed Size Document Type</typeparam>
    /// <typeparam name="H">Fixed Size Document Type for Header</typeparam>
    public class FixedSizeStreamReader<T, H> : FixedSizeStreamReader<T>
        where T : class
        where H : class
    {
        #region .ctor and .cctor

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedSizeStreamReader&lt;T,H&gt;"/> class.
        /// </summary>
        /// <param name="stream">The stream.</param>
        public FixedSizeStreamReader(Stream stream) : base(stream) { this.mPath = (stream as FileStream)?.Name; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedSizeStreamReader&lt;T,H&gt;"/> class.
        /// </summary>
        /// <param name="path">The path.</param>
        public FixedSizeStreamReader(string path) : base(path) { this.mPath = path; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FixedSizeStreamReader&lt;T,H&gt;"/> class.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="encoding">The encoding.</param>
        public FixedSizeStreamReader(string path, Encoding encoding) : base(path, encoding) { this.mPath = path; }


        #endregion

        #region Public Properties
        private HeaderMode mHeaderMode;
        /// <summary>
        /// Gets or sets the header mode.
        /// </summary>
        /// <value>The header mode.</value>
        public HeaderMode HeaderMode
        {
            get { return mHeaderMode; }
            set { mHeaderMode = value; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets the header.
        /// </summary>
        /// <returns> </returns>
        public H GetHeader()
        {
            // The header is loaded once and cached; with FirstLine mode this consumes the first
            // line if no record has been read yet.
            mHeader = mHeader ?? LoadHeader(true);
            var buffer = CurrentEncoding.GetBytes(mHeader);
            return FixedSizeContractSerializer.Deserialize<H>(new MemoryStream(buffer));
        }

        #endregion

        #region Overriden Methods
        public override T ReadLine()
        {
            // In FirstLine mode the header line has to be taken off before the first record, or it
            // would be parsed as one.
            mHeader = mHeader ?? LoadHeader(false);
            return base.ReadLine();
        }

        public override IEnumerable<T> ReadToEnd()
        {
            // In FirstLine mode the header line has to be taken off before the records, or it
            // would be parsed as one.
            mHeader = mHeader ?? LoadHeader(false);

            return base.ReadToEnd();

        }
        #endregion

        /// <summary>
        /// Loads the header.
        /// </summary>
        /// <param name="loadFile">if set to <c>true</c> [load file].</param>
        /// <returns></returns>
        private String LoadHeader(Boolean loadFile)
        {
            //set Header

            if (HeaderMode == HeaderMode.FirstLine)
            {
                // Consumes the next line, which is the header only if no record has been read
                // before.
                return this.ReadLineAsString();
            }
            // Records never read the separate header file; only GetHeader passes true, so until
            // then mHeader stays null and this runs again with each read.
            if (loadFile)
            {
                if (mPath == null)
                    throw new InvalidOperationException("A separate header file needs the data file's path");
                // The header file is the data file's path with ".header" appended, read with the
                // same encoding.
                using (var headerReader = new StreamReader(mPath + ".header", CurrentEncoding))
                {
                    return headerReader.ReadLine();
                }
            }

            return null;
        }


        #region Protected Fields

        protected string mPath = null;

        #endregion

        #region private fields
        private String mHeader = null;

        #endregion


    }
}
