/// <summary>
/// Holds cache settings as read-write properties backed by private fields, and no setter checks its
/// value, so negative retry or expiry counts are stored as given.
/// </summary>
internal class CacheConfig : ConfigBase
{
    private CacheMode mode;
    private int retryCount;
    private bool enabled;
    private bool locked;
    private int expirySeconds;

    public CacheMode Mode
    {
        get
        {
            return this.mode;
        }
        set
        {
            this.mode = value;
        }
    }

    public int RetryCount
    {
        get
        {
            return this.retryCount;
        }
        set
        {
            this.retryCount = value;
        }
    }

    public bool Enabled
    {
        get
        {
            return this.enabled;
        }
        set
        {
            this.enabled = value;
        }
    }

    public bool Locked
    {
        get
        {
            return this.locked;
        }
        set
        {
            this.locked = value;
        }
    }

    public int ExpirySeconds
    {
        get
        {
            return this.expirySeconds;
        }
        set
        {
            this.expirySeconds = value;
        }
    }

    /// <summary>
    /// Assigns defaults through the property setters rather than the fields; Locked is never
    /// assigned here, so it starts false as a bool field default.
    /// </summary>
    public CacheConfig()
    {
        this.Mode = CacheMode.None;
        this.RetryCount = 25;
        this.Enabled = false;
        // 120 seconds is two minutes.
        this.ExpirySeconds = 120;
    }
}
