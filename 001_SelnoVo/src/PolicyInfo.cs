/// <summary>
/// Plain holder of a policy's id, description and locale, built by
/// SensitiveDataDetector.GetPolicies from the loaded configuration; ToString returns Description
/// alone, so the description is what appears wherever the object is shown as text.
/// </summary>
internal class PolicyInfo
{
    private string policyId;

    private string description;

    private string locale;

    public string PolicyId
    {
        get
        {
            return this.policyId;
        }
        set
        {
            this.policyId = value;
        }
    }

    public string Description
    {
        get
        {
            return this.description;
        }
        set
        {
            this.description = value;
        }
    }

    public string Locale
    {
        get
        {
            return this.locale;
        }
        set
        {
            this.locale = value;
        }
    }

    public override string ToString()
    {
        return this.Description;
    }
}
