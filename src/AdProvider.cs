/*
 * Plain serializable record for one ad provider, deserialised from JSON arrays.
 */
using System;

[Serializable]
public class AdProvider {
    public string company_id;
    public string company_name;
	public string policy_url;
}
