/*
 * Stand-in for the few kernel32.dll calls the installer makes, for machines without Windows.
 * Mono loads it as libkernel32.so through the dllmap in src/App.config.
 * GetPrivateProfileSection really reads the INI file; nothing is redirected here, so the
 * WOW64 calls only answer that.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

/* Cuts white space off both ends of the line, in place. */
static char *trim(char *line)
{
    char *end = line + strlen(line);
    while (isspace((unsigned char)*line))
    {
        line++;
    }
    while (end > line && isspace((unsigned char)end[-1]))
    {
        end--;
    }
    *end = '\0';
    return line;
}

/* Copies the lines of the section, each ended by a NUL, the whole ended by one more NUL. */
int GetPrivateProfileSection(const char *section, char *buffer, int size, const char *file)
{
    FILE *ini;
    char *read = NULL;
    size_t length = 0;
    int inSection = 0;
    int count = 0;

    if (size <= 0)
    {
        return 0;
    }
    buffer[0] = '\0';
    ini = fopen(file, "r");
    if (ini == NULL)
    {
        return 0;
    }
    while (getline(&read, &length, ini) != -1)
    {
        char *line = trim(read);
        if (line[0] == '[')
        {
            char *close = strchr(line, ']');
            if (inSection)
            {
                break;
            }
            if (close != NULL)
            {
                *close = '\0';
                inSection = strcasecmp(trim(line + 1), section) == 0;
            }
            continue;
        }
        if (!inSection || line[0] == '\0' || line[0] == ';')
        {
            continue;
        }
        /* One byte always stays free for the last NUL; what does not fit is cut off. */
        for (char *c = line; count < size - 1; c++)
        {
            buffer[count++] = *c;
            if (*c == '\0')
            {
                break;
            }
        }
    }
    buffer[count] = '\0';
    free(read);
    fclose(ini);
    return count;
}

int IsWow64Process(void *process, int *wow64Process)
{
    *wow64Process = 0;
    return 1;
}

int Wow64DisableWow64FsRedirection(void **oldValue)
{
    *oldValue = NULL;
    return 1;
}
