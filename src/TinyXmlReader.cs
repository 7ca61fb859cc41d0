/*
 * Walks an XML string tag by tag with a single cursor, idx. Each Read finds the next bracket pair,
 * sets tagName and isOpeningTag, and for opening tags fills content with the trimmed text up to
 * the next "<". Read(endingTag) wraps it so a loop stops at the matching closing tag.
 */
using System;

[Serializable]
public class TinyXmlReader
{
	public TinyXmlReader(string aXmlString)
	{
		xmlString = string.Empty;
		tagName = string.Empty;
		content = string.Empty;

		xmlString = aXmlString;
	}

	public virtual bool Read()
	{
		idx = xmlString.IndexOf("<", idx);
		if (idx == -1)
		{
			return false;
		}
		
		idx++;
		int tagEnd = xmlString.IndexOf(">", idx);
		if (tagEnd == -1)
		{
			return false;
		}
		
		// Everything between the brackets, attributes included, becomes tagName; for closing tags,
		// content keeps its previous value.
		tagName = xmlString.Substring(idx, tagEnd - idx);
		idx = tagEnd;
		if (tagName.StartsWith("/"))
		{
			isOpeningTag = false;
			tagName = tagName.Remove(0, 1);
		}
		else
		{
			isOpeningTag = true;
		}
		
		if (isOpeningTag)
		{
			// If an opening tag has no later "<", contentEnd is -1 and Substring throws.
			int contentEnd = xmlString.IndexOf("<", idx);
			content = xmlString.Substring(idx + 1, contentEnd - idx - 1);
			content = content.Trim();
		}

		return true;
	}

	public virtual bool Read(string endingTag)
	{
		bool result = Read();
		// The cursor has still moved past the closing tag when this returns false.
		if (tagName == endingTag && !isOpeningTag)
		{
			result = false;
		}

		return result;
	}

	string xmlString;
	int idx;

	public string tagName;
	public bool isOpeningTag;
	public string content;
}
