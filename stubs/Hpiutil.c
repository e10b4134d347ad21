/*
 * Stand-in for Hpiutil.dll, the game's native archive library, which exists only for Windows.
 * It offers the seven functions that HpiArchive calls, and nothing more; built by the build as
 * libHpiutil.so beside the program, where Mono finds it for "Hpiutil.dll".
 *
 * It does not read the game's own archive format. Its archives are a simple format of its own,
 * little-endian throughout:
 *   "HPIS"                      4 bytes, the mark of such an archive
 *   count                       uint32, the number of entries
 *   then each entry:
 *     name length, name         uint16, then that many bytes (no terminator), e.g. units\armpw.fbi
 *     size, data                uint32, then that many bytes
 * Entry names are compared without regard to case or to \ and /. The paths it is handed are
 * Windows paths: \ is taken as /.
 */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct Entry { char *name; uint32_t size; unsigned char *data; char *source; } Entry;
typedef struct Archive { char *path; uint32_t count; Entry *entries; } Archive;

static char *unix_path(const char *path)
{
	char *copy = strdup(path), *c;
	for (c = copy; *c; c++)
		if (*c == '\\')
			*c = '/';
	return copy;
}

static int same_name(const char *a, const char *b)
{
	for (; *a && *b; a++, b++)
	{
		int x = *a == '/' ? '\\' : tolower((unsigned char) *a), y = *b == '/' ? '\\' : tolower((unsigned char) *b);
		if (x != y)
			return 0;
	}
	return *a == *b;
}

static int read_exact(FILE *f, void *buffer, size_t length)
{
	return fread(buffer, 1, length, f) == length;
}

static void free_archive(Archive *archive)
{
	uint32_t i;
	for (i = 0; i < archive->count; i++)
	{
		free(archive->entries[i].name);
		free(archive->entries[i].data);
		free(archive->entries[i].source);
	}
	free(archive->entries);
	free(archive->path);
	free(archive);
}

void *HPIOpen(const char *fileName)
{
	char *path = unix_path(fileName), mark[4];
	FILE *f = fopen(path, "rb");
	Archive *archive = calloc(1, sizeof(Archive));
	uint32_t count, i;
	int good = 0;
	free(path);
	if (f && read_exact(f, mark, 4) && memcmp(mark, "HPIS", 4) == 0 && read_exact(f, &count, 4))
	{
		archive->entries = calloc(count ? count : 1, sizeof(Entry));
		for (good = archive->entries != NULL, i = 0; good && i < count; i++, archive->count = i)
		{
			Entry *e = &archive->entries[i];
			uint16_t length;
			good = read_exact(f, &length, 2) && (e->name = calloc(length + 1, 1)) != NULL &&
				read_exact(f, e->name, length) && read_exact(f, &e->size, 4) &&
				(e->data = malloc(e->size ? e->size : 1)) != NULL && read_exact(f, e->data, e->size);
		}
	}
	if (f)
		fclose(f);
	if (!good)
	{
		free_archive(archive);
		return NULL;
	}
	return archive;
}

int HPIClose(void *handle)
{
	if (handle)
		free_archive(handle);
	return 0;
}

int HPIGetFiles(void *handle, int next, char *name, uint32_t *type, uint32_t *size)
{
	Archive *archive = handle;
	if (!archive || next < 0 || (uint32_t) next >= archive->count)
		return 0;
	strcpy(name, archive->entries[next].name);
	*type = 0;
	*size = archive->entries[next].size;
	return next + 1;
}

int HPIExtractFile(void *handle, const char *fileName, const char *targetName)
{
	Archive *archive = handle;
	uint32_t i;
	if (!archive)
		return 0;
	for (i = 0; i < archive->count; i++)
	{
		if (same_name(archive->entries[i].name, fileName))
		{
			char *path = unix_path(targetName);
			FILE *f = fopen(path, "wb");
			int written = f && fwrite(archive->entries[i].data, 1, archive->entries[i].size, f) == archive->entries[i].size;
			if (f && fclose(f) != 0)
				written = 0;
			free(path);
			return written;
		}
	}
	return 0;
}

void *HPICreate(const char *fileName, void *callback)
{
	Archive *archive = calloc(1, sizeof(Archive));
	(void) callback;
	archive->path = unix_path(fileName);
	return archive;
}

int HPIAddFile(void *handle, const char *targetName, const char *fileName)
{
	Archive *archive = handle;
	Entry *grown;
	if (!archive || !(grown = realloc(archive->entries, (archive->count + 1) * sizeof(Entry))))
		return 0;
	archive->entries = grown;
	memset(&grown[archive->count], 0, sizeof(Entry));
	grown[archive->count].name = strdup(targetName);
	grown[archive->count].source = unix_path(fileName);
	archive->count++;
	return 1;
}

int HPIPackArchive(void *handle, void *callback)
{
	Archive *archive = handle;
	FILE *out;
	uint32_t i;
	int good;
	(void) callback;
	if (!archive)
		return 0;
	out = fopen(archive->path, "wb");
	good = out && fwrite("HPIS", 1, 4, out) == 4 && fwrite(&archive->count, 4, 1, out) == 1;
	for (i = 0; good && i < archive->count; i++)
	{
		Entry *e = &archive->entries[i];
		FILE *in = fopen(e->source, "rb");
		long length = -1;
		uint16_t nameLength = (uint16_t) strlen(e->name);
		if (in && fseek(in, 0, SEEK_END) == 0)
			length = ftell(in);
		good = length >= 0 && fseek(in, 0, SEEK_SET) == 0 && (e->data = malloc(length ? length : 1)) != NULL &&
			read_exact(in, e->data, length);
		e->size = (uint32_t) length;
		good = good && fwrite(&nameLength, 2, 1, out) == 1 && fwrite(e->name, 1, nameLength, out) == nameLength &&
			fwrite(&e->size, 4, 1, out) == 1 && fwrite(e->data, 1, e->size, out) == e->size;
		if (in)
			fclose(in);
	}
	if (out && fclose(out) != 0)
		good = 0;
	free_archive(archive);
	return good;
}
