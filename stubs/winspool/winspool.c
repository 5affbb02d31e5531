/*
 * Stand-in for the Windows print spooler (winspool.drv) and the USB printers behind it, for
 * Mono on Linux. It exports the calls src/UpUSB/WinSpool.cs imports; Mono loads it in place of
 * winspool.drv through the dllmap in src/UpUSB/UpUSB.dll.config.
 *
 * The printers come from the file named by the WINSPOOL_PRINTERS environment variable, read
 * again on every EnumPrintersA and OpenPrinterA. One printer per line, fields split by '|':
 *   name|port|model|serial|page count|silent|status code|status display
 * Lines starting with '#' are skipped; the status fields may be left out (10001, READY). A printer whose silent field is 1 takes jobs but answers
 * nothing (ReadPrinter fails). The others answer the PJL written to a job, read back through
 * the handle "name,Job N": INFO ID gives the model, INFO PAGECOUNT the count and
 * INQUIRE SERIALNUMBER the serial, each as "<command>\r\n<value>\r\n\f" as PJL devices do,
 * and INFO STATUS the status as CODE= and DISPLAY= lines.
 *
 * Build: gcc -shared -fPIC -o libwinspool.so winspool.c
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define MAX_PRINTERS 32
#define MAX_JOBS 64

typedef struct { char name[128], port[64], model[128], serial[64], pages[24], code[8], display[64]; int silent; } printer_t;
typedef struct { printer_t p; int job; char data[4096]; int len; void *owner; } handle_t;
typedef struct { char *name, *port; unsigned attributes, notSelected, retry; } printer_info_5;

static handle_t *jobs[MAX_JOBS];
static int last_job;

static int load(printer_t *list)
{
    const char *path = getenv("WINSPOOL_PRINTERS");
    FILE *f = path ? fopen(path, "r") : NULL;
    char line[512];
    int n = 0;
    if (!f)
        return 0;
    while (n < MAX_PRINTERS && fgets(line, sizeof line, f))
    {
        printer_t *p = &list[n];
        char *rest = line, *field[8] = { 0 };
        int k;
        line[strcspn(line, "\r\n")] = 0;
        if (line[0] == '#')
            continue;
        for (k = 0; k < 8 && rest; k++)
            field[k] = strsep(&rest, "|");
        if (k < 5)
            continue;
        snprintf(p->name, sizeof p->name, "%s", field[0]);
        snprintf(p->port, sizeof p->port, "%s", field[1]);
        snprintf(p->model, sizeof p->model, "%s", field[2]);
        snprintf(p->serial, sizeof p->serial, "%s", field[3]);
        snprintf(p->pages, sizeof p->pages, "%s", field[4]);
        p->silent = field[5] && atoi(field[5]);
        snprintf(p->code, sizeof p->code, "%s", field[6] ? field[6] : "10001");
        snprintf(p->display, sizeof p->display, "%s", field[7] ? field[7] : "READY");
        n++;
    }
    fclose(f);
    return n;
}

int EnumPrintersA(unsigned flags, char *name, unsigned level, unsigned char *buf, unsigned cbBuf, unsigned *needed, unsigned *returned)
{
    printer_t list[MAX_PRINTERS];
    int n = load(list), i;
    unsigned size = n * sizeof(printer_info_5);
    for (i = 0; i < n; i++)
        size += strlen(list[i].name) + strlen(list[i].port) + 2;
    *needed = size;
    *returned = 0;
    if (level != 5 || size > cbBuf || !buf)
        return 0;
    /* The records come first and the strings they point to follow them, as the spooler lays them out. */
    char *strings = (char *)buf + n * sizeof(printer_info_5);
    for (i = 0; i < n; i++)
    {
        printer_info_5 *info = (printer_info_5 *)buf + i;
        memset(info, 0, sizeof *info);
        info->name = strcpy(strings, list[i].name);
        strings += strlen(strings) + 1;
        info->port = strcpy(strings, list[i].port);
        strings += strlen(strings) + 1;
    }
    *returned = n;
    return 1;
}

int OpenPrinterA(char *name, void **handle, void *defaults)
{
    printer_t list[MAX_PRINTERS];
    int n = load(list), i, job = 0;
    char wanted[128];
    /* "name,Job N" opens job N of that printer, whose answer ReadPrinter then returns. */
    const char *comma = strstr(name, ",Job ");
    snprintf(wanted, sizeof wanted, "%.*s", comma ? (int)(comma - name) : (int)strlen(name), name);
    if (comma && ((job = atoi(comma + 5)) <= 0 || !jobs[job % MAX_JOBS] || jobs[job % MAX_JOBS]->job != job))
        return 0;
    for (i = 0; i < n; i++)
        if (strcmp(list[i].name, wanted) == 0)
        {
            handle_t *h = calloc(1, sizeof *h);
            h->p = list[i];
            if (comma)
            {
                h->job = job;
                h->owner = jobs[job % MAX_JOBS];
            }
            *handle = h;
            return 1;
        }
    return 0;
}

int StartDocPrinterA(handle_t *h, int level, void *docInfo)
{
    h->job = ++last_job;
    h->len = 0;
    jobs[h->job % MAX_JOBS] = h;
    return h->job;
}

int WritePrinter(handle_t *h, const char *bytes, int count, int *written)
{
    *written = 0;
    if (!h->job || h->len + count >= (int)sizeof h->data)
        return 0;
    memcpy(h->data + h->len, bytes, count);
    h->len += count;
    h->data[h->len] = 0;
    *written = count;
    return 1;
}

int ReadPrinter(handle_t *h, char *buf, int cbBuf, int *read)
{
    handle_t *doc = h->owner;
    char data[sizeof doc->data], answer[1024] = "", *line, *save;
    *read = 0;
    if (!doc || h->p.silent)
        return 0;
    strcpy(data, doc->data);
    for (line = strtok_r(data, "\r\n", &save); line; line = strtok_r(NULL, "\r\n", &save))
    {
        char *end = answer + strlen(answer);
        size_t room = sizeof answer - strlen(answer);
        if (strcasecmp(line, "@PJL INFO ID") == 0)
            snprintf(end, room, "%s\r\n\"%s\"\r\n\f", line, h->p.model);
        else if (strcasecmp(line, "@PJL INFO PAGECOUNT") == 0)
            snprintf(end, room, "%s\r\n%s\r\n\f", line, h->p.pages);
        /* A printer that keeps no serial answers "?", as PJL does for a variable it lacks. */
        else if (strcasecmp(line, "@PJL INQUIRE SERIALNUMBER") == 0)
            snprintf(end, room, "%s\r\n%s\r\n\f", line, h->p.serial[0] ? h->p.serial : "?");
        else if (strcasecmp(line, "@PJL INFO STATUS") == 0)
            snprintf(end, room, "%s\r\nCODE=%s\r\nDISPLAY=\"%s\"\r\nONLINE=TRUE\r\n\f", line, h->p.code, h->p.display);
    }
    /* Terminated so the caller's string buffer ends where the answer does. */
    *read = snprintf(buf, cbBuf, "%s", answer);
    if (*read >= cbBuf)
        *read = cbBuf - 1;
    return 1;
}

int EndDocPrinter(handle_t *h)
{
    if (h->job && jobs[h->job % MAX_JOBS] == h)
        jobs[h->job % MAX_JOBS] = NULL;
    return 1;
}

int ClosePrinter(handle_t *h)
{
    EndDocPrinter(h);
    free(h);
    return 1;
}
