/*
 * Lists the supported languages; English is the only value.
 */
using UnityEngine;

public enum Language {
	English
}
