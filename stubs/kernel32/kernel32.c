/* Stand-in for Windows' KERNEL32.DLL: GetPrivateProfileString, the one function that Option.readIniFile calls,
 * reading an ini file as Windows does. Built by the build as libKERNEL32.DLL.so beside every program and test. */
#include <ctype.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

/*------------------------------------------------------------*/
static char *trim(char *text)
{
	char *end;
	while(isspace((unsigned char)*text)) text++;
	end = text + strlen(text);
	while(end > text && isspace((unsigned char)end[-1])) *--end = '\0';
	return text;
}

/*------------------------------------------------------------*/
/* The value of key in [section], section and key without regard to case, trimmed; the default where the file,
 * the section or the key is missing. Copies at most size-1 characters and returns the count copied. */
unsigned int GetPrivateProfileString(const char *section, const char *key, const char *defaultValue,
	char *returned, unsigned int size, const char *fileName)
{
	char line[4096], *text, *equal;
	const char *value = defaultValue ? defaultValue : "";
	int inSection = 0;
	size_t count;
	FILE *file = fopen(fileName, "r");

	while(file && fgets(line, sizeof line, file))
	{
		text = trim(line);
		if(*text == '[')
		{
			equal = strchr(text, ']');
			if(equal) *equal = '\0';
			inSection = strcasecmp(trim(text + 1), section) == 0;
		}
		else if(inSection && (equal = strchr(text, '=')) != NULL)
		{
			*equal = '\0';
			if(strcasecmp(trim(text), key) == 0)
			{
				value = trim(equal + 1);
				break;
			}
		}
	}
	if(file) fclose(file);
	if(size == 0) return 0;
	count = strlen(value);
	if(count > size - 1) count = size - 1;
	memcpy(returned, value, count);
	returned[count] = '\0';
	return (unsigned int)count;
}
