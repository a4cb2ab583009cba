/*
 * Stand-in for the Windows shell library (shell32.dll) on Linux under Mono.
 * It exports only SHGetFolderPathW, which FormMain calls for CSIDL_FONTS, and answers
 * with the fonts folder: the one named by the environment variable FONTS_DIR, else
 * /usr/share/fonts/truetype/dejavu. Built by src/FontBuilder.csproj as libshell32.so.
 */
#include <stdint.h>
#include <stdlib.h>

#define MAX_PATH 260

int SHGetFolderPathW(void *hwndOwner, int nFolder, void *hToken, uint32_t dwFlags, uint16_t *pszPath)
{
	const unsigned char *s = (const unsigned char *)getenv("FONTS_DIR");
	int n = 0;

	if (s == NULL || *s == 0)
		s = (const unsigned char *)"/usr/share/fonts/truetype/dejavu";

	/* UTF-8 to UTF-16; characters outside the BMP become surrogate pairs. */
	while (*s && n < MAX_PATH - 2)
	{
		uint32_t c = *s++;
		int more = c >= 0xf0 ? 3 : c >= 0xe0 ? 2 : c >= 0xc0 ? 1 : 0;
		if (more)
			c &= 0x3f >> more;
		for (; more > 0 && (*s & 0xc0) == 0x80; more--)
			c = (c << 6) | (*s++ & 0x3f);
		if (c >= 0x10000)
		{
			pszPath[n++] = (uint16_t)(0xd800 + ((c - 0x10000) >> 10));
			c = 0xdc00 + (c & 0x3ff);
		}
		pszPath[n++] = (uint16_t)c;
	}
	pszPath[n] = 0;
	return 0;
}
