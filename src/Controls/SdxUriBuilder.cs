using System;

namespace Obrabex.Sdx.Controls
{
    /// <summary>
    /// Wraps up <see cref="System.UriBuilder"/> so that an event is fired when the <see cref="System.Uri"/> changes.
    /// </summary>
    public class SdxUriBuilder
    {
        /// <summary>
        /// Raised by every setter only when the stored value actually changes; the Uri setter
        /// raises it unconditionally.
        /// </summary>
        public event EventHandler URIChanged;

        /// <summary>
        /// Initializes a new instance of the <see cref="SdxUriBuilder"/> class.
        /// </summary>
        public SdxUriBuilder()
        {
            // Starts dirty so the first read of Uri builds one from these defaults; _query stays
            // null.
            _changed = true;
            _hostName = "localhost";
            _schema   = "https";
            _path     = "/";
            _port     = 443;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SdxUriBuilder"/> class.
        /// with a given <see cref="System.Uri"/>
        /// </summary>
        /// <param name="uri">Uri to populate the builder with</param>
        public SdxUriBuilder(Uri uri)
        {
            // Goes through the property setters, so schema checks and path escaping apply. A null
            // uri leaves every field unset and _changed false, so Uri returns null until a setter
            // runs.
            this.SetFieldsFromUri(uri);
        }

        /// <summary>
        /// Populate the builder from a <see cref="System.Uri"/>
        /// </summary>
        /// <param name="uri">Uri to populate the builder with</param>
        public void BuildFromUri(Uri uri)
        {
            this.SetFieldsFromUri(uri);
        }

        /// <summary>
        /// Gets or sets the schema.
        /// </summary>
        public string Schema
        {
            get
			{
				return _schema;
			}
            set
			{
				// ensure we do not have a url scheme with "://"
				if (value == null)
					value = string.Empty;

				int index = value.IndexOf(":");
				if (index != -1)
					value = value.Substring(0, index);

				// An empty scheme is stored as is, without validation.
				if (value.Length > 0)
				{
					// validate value only contains valid scheme characters
					if (!Uri.CheckSchemeName(value))
						throw new ArgumentException("Invalid schema: " + value);
					// Lower-cased after validation so "HTTP" and "http" compare equal below and
					// raise no event.
					value = value.ToLower();
				}

				if (_schema != value)
				{
					_schema  = value;
					_changed = true;
					if (this.URIChanged != null)
						this.URIChanged(this, EventArgs.Empty);
				}
			}
        }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        public int? Port
        {
            get
			{
				return _port;
			}
            set
			{
				// Nullable comparison: null means "use the scheme's default port" when the string
				// is built.
				if (_port != value)
				{
					_port    = value;
					_changed = true;
					if (this.URIChanged != null)
						this.URIChanged (this, EventArgs.Empty);
				}
			}
        }

        /// <summary>
        /// Gets or sets the host name.
        /// </summary>
        public string Host
        {
            get
			{
				return _hostName;
			}
            set
			{
				if (_hostName != value)
				{
					_hostName = value;
					_changed  = true;
					if (this.URIChanged != null)
						this.URIChanged(this, EventArgs.Empty);
				}
			}
        }

        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        public string Path
        {
            get
			{
				return _path;
			}
            set
			{
				// ensure path is not null
				if (String.IsNullOrEmpty(value))
					value = "/";

				// Compared in escaped form, because that is what is stored: setting "a b" twice
				// raises the event only once.
				if (_path != Uri.EscapeUriString(value))
				{
					_path = Uri.EscapeUriString(value);
					_changed = true;
					if (this.URIChanged != null)
						this.URIChanged(this, EventArgs.Empty);
				}
			}
        }

        /// <summary>
        /// Gets or sets the query.
        /// </summary>
        public string Query
        {
            get
			{
				return _query;
			}
            set
			{
				if (_query != value)
				{
					_query   = value;
					_changed = true;
					if (this.URIChanged != null)
						this.URIChanged (this, EventArgs.Empty);
				}
			}
        }

        /// <summary>
        /// Returns <c>String</c> representation of the <see cref="SdxUriBuilder"/>.
        /// </summary>
        /// <returns><c>String</c> representation of the <see cref="SdxUriBuilder"/></returns>
        public override string ToString()
        {
			// Port is assigned only when set; otherwise UriBuilder keeps the default for the
			// scheme.
			var builder = new UriBuilder {Scheme = this._schema, Host = this._hostName, Path = this._path, Query = this._query};
			if (this._port.HasValue)
                builder.Port = this._port.Value;
            
			return builder.ToString();
        }

        /// <summary>
        /// Gets or sets the <see cref="System.Uri"/> as a whole.
        /// </summary>
        public Uri Uri
        {
            get
			{
				// The Uri is cached and rebuilt only after a field changed; new Uri throws if the
				// built string is not a valid URI.
				if (_changed)
				{
					_internalUri = new Uri(ToString());
					_changed = false;
				}
				return _internalUri;
			}
            set
			{
				// Writes the fields directly, so no scheme check or path escaping runs. Value must
				// not be null. The path and the query are kept apart, as SetFieldsFromUri does.
				_schema   = value.Scheme;
				_port     = value.Port;
				_path     = value.AbsolutePath;
				_query    = value.Query.Length > 0 ? value.Query.Substring(1) : value.Query;
				_hostName = value.Host;
				_changed  = true;
				if (this.URIChanged != null)
					this.URIChanged(this, EventArgs.Empty);
			}
        }

        private void SetFieldsFromUri(Uri uri)
        {
            if (uri != null)
            {
                // Set all the UI fields from the uri
                this.Host       = uri.Host;
                this.Schema     = uri.Scheme;
                // AbsolutePath is already escaped, and the Path setter escapes what it is given.
                this.Path       = Uri.UnescapeDataString(uri.AbsolutePath);
                this.Port       = uri.Port;
                // UriBuilder.Query adds its own leading '?', so the Uri's is removed here to avoid "??".
                this.Query      = uri.Query.Length > 0 ? uri.Query.Substring(1) : uri.Query;
            }
        }

        #region Private Members

        private string _hostName;
        private string _schema;
        private string _path;
        private string _query;
        private int?   _port;
        private bool   _changed;
        private Uri    _internalUri;

        #endregion
    }
}
