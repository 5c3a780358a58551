/*
 * Stand-in for Windows' user32 (RegisterWindowMessage and PostMessage), which Mono does not
 * have. Built by the stubs project with gcc as libuser32.so, beside the library.
 *
 * RegisterWindowMessage gives the same id for the same name (ignoring case) in every process,
 * in Windows' range 0xC000 to 0xFFFF: the names are kept, one a line, in a shared table file,
 * and a name's id is 0xC000 plus its line number. PostMessage to the broadcast handle appends
 * "message wparam lparam" to a log file that a listener can read. Both files live in the folder
 * named by the environment variable OBRABEX_USER32_DIR (default /tmp).
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <fcntl.h>
#include <unistd.h>
#include <sys/file.h>

#define FIRST_ID 0xC000
#define LAST_ID 0xFFFF
#define HWND_BROADCAST ((intptr_t)0xffff)

static void stub_path(char *buffer, size_t size, const char *file)
{
    const char *dir = getenv("OBRABEX_USER32_DIR");
    snprintf(buffer, size, "%s/%s", dir && *dir ? dir : "/tmp", file);
}

int RegisterWindowMessage(const char *name)
{
    char path[4096], line[1024];
    int id = 0, count = 0;
    FILE *table;
    int fd;

    if (name == NULL || *name == '\0' || strlen(name) >= sizeof(line) - 1 || strchr(name, '\n'))
        return 0;
    stub_path(path, sizeof(path), "user32-messages.txt");
    fd = open(path, O_RDWR | O_CREAT, 0666);
    if (fd < 0)
        return 0;
    flock(fd, LOCK_EX);
    table = fdopen(fd, "r+");
    if (table == NULL) {
        close(fd);
        return 0;
    }
    while (fgets(line, sizeof(line), table)) {
        line[strcspn(line, "\n")] = '\0';
        if (strcasecmp(line, name) == 0) {
            id = FIRST_ID + count;
            break;
        }
        count++;
    }
    if (id == 0 && FIRST_ID + count <= LAST_ID) {
        fseek(table, 0, SEEK_END);
        fprintf(table, "%s\n", name);
        id = FIRST_ID + count;
    }
    fflush(table);
    flock(fd, LOCK_UN);
    fclose(table);
    return id;
}

int PostMessage(intptr_t hwnd, int msg, intptr_t wparam, intptr_t lparam)
{
    char path[4096];
    FILE *log;

    /* No window of this machine has any other handle. */
    if (hwnd != HWND_BROADCAST)
        return 0;
    stub_path(path, sizeof(path), "user32-posted.log");
    log = fopen(path, "a");
    if (log == NULL)
        return 0;
    fprintf(log, "%d %ld %ld\n", msg, (long)wparam, (long)lparam);
    fclose(log);
    return 1;
}
