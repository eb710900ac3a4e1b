/* Stand-in for the two Windows kernel32 calls the program's Ini class makes through DllImport:
 * GetPrivateProfileString and WritePrivateProfileString on real INI files. Strings arrive as
 * UTF-16 (CharSet.Unicode); files are UTF-8 text. Built as libkernel32.so beside the program. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef uint16_t wchar16;

static char *to_utf8(const wchar16 *s)
{
    size_t n = 0, o = 0;
    if (!s) return NULL;
    while (s[n]) n++;
    char *out = malloc(n * 3 + 1);
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) out[o++] = c;
        else if (c < 0x800) { out[o++] = 0xC0 | c >> 6; out[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { out[o++] = 0xE0 | c >> 12; out[o++] = 0x80 | (c >> 6 & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
        else { out = realloc(out, n * 3 + o + 5); out[o++] = 0xF0 | c >> 18; out[o++] = 0x80 | (c >> 12 & 0x3F); out[o++] = 0x80 | (c >> 6 & 0x3F); out[o++] = 0x80 | (c & 0x3F); }
    }
    out[o] = 0;
    return out;
}

/* Copies UTF-8 text into a UTF-16 buffer of size chars; returns the chars written without NUL. */
static int to_utf16(const char *s, wchar16 *buf, int size)
{
    int o = 0;
    const unsigned char *p = (const unsigned char *)s;
    if (size <= 0) return 0;
    while (*p && o < size - 1) {
        uint32_t c = *p++;
        if (c >= 0xF0) { c = (c & 7) << 18 | (p[0] & 0x3F) << 12 | (p[1] & 0x3F) << 6 | (p[2] & 0x3F); p += 3; }
        else if (c >= 0xE0) { c = (c & 15) << 12 | (p[0] & 0x3F) << 6 | (p[1] & 0x3F); p += 2; }
        else if (c >= 0xC0) { c = (c & 31) << 6 | (p[0] & 0x3F); p += 1; }
        if (c >= 0x10000) {
            if (o + 2 > size - 1) break;
            c -= 0x10000; buf[o++] = 0xD800 + (c >> 10); buf[o++] = 0xDC00 + (c & 0x3FF);
        } else buf[o++] = c;
    }
    buf[o] = 0;
    return o;
}

static char *trim(char *s)
{
    while (*s == ' ' || *s == '\t') s++;
    char *e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r' || e[-1] == '\n')) *--e = 0;
    return s;
}

/* Reads the whole file into lines; returns the count. */
static int read_lines(const char *path, char ***lines)
{
    FILE *f = fopen(path, "r");
    int n = 0, cap = 16;
    char buf[8192];
    *lines = malloc(cap * sizeof(char *));
    if (!f) return 0;
    while (fgets(buf, sizeof buf, f)) {
        if (n == cap) *lines = realloc(*lines, (cap *= 2) * sizeof(char *));
        buf[strcspn(buf, "\r\n")] = 0;
        (*lines)[n++] = strdup(buf);
    }
    fclose(f);
    return n;
}

static int is_section(const char *line, const char *section)
{
    char *copy = strdup(line), *t = trim(copy);
    int r = 0;
    if (*t == '[') {
        char *end = strchr(t, ']');
        if (end) { *end = 0; r = section ? strcasecmp(trim(t + 1), section) == 0 : 1; }
    }
    free(copy);
    return r;
}

/* Returns the value of key in line, or NULL. The result points into a copy the caller frees via *owner. */
static char *key_value(const char *line, const char *key, char **owner)
{
    char *copy = strdup(line), *eq = strchr(copy, '=');
    *owner = copy;
    if (!eq) return NULL;
    *eq = 0;
    if (strcasecmp(trim(copy), key) != 0) return NULL;
    return trim(eq + 1);
}

int GetPrivateProfileString(const wchar16 *app, const wchar16 *key, const wchar16 *def, wchar16 *ret, int size, const wchar16 *file)
{
    char *sec = to_utf8(app), *k = to_utf8(key), *path = to_utf8(file), *d = to_utf8(def);
    char **lines;
    int n = read_lines(path, &lines), in = 0, result = -1;
    for (int i = 0; i < n && result < 0; i++) {
        if (is_section(lines[i], NULL)) { in = is_section(lines[i], sec); continue; }
        if (!in || !k) continue;
        char *owner, *v = key_value(lines[i], k, &owner);
        if (v) result = to_utf16(v, ret, size);
        free(owner);
    }
    if (result < 0) result = to_utf16(d ? d : "", ret, size);
    for (int i = 0; i < n; i++) free(lines[i]);
    free(lines); free(sec); free(k); free(path); free(d);
    return result;
}

int WritePrivateProfileString(const wchar16 *app, const wchar16 *key, const wchar16 *value, const wchar16 *file)
{
    char *sec = to_utf8(app), *k = to_utf8(key), *v = to_utf8(value), *path = to_utf8(file);
    char **lines;
    int n = read_lines(path, &lines), in = 0, done = 0, sec_end = -1;
    FILE *f = NULL;
    for (int i = 0; i < n && !done; i++) {
        if (is_section(lines[i], NULL)) { if (in) break; in = is_section(lines[i], sec); if (in) sec_end = i; continue; }
        if (!in) continue;
        if (strlen(trim(lines[i])) > 0) sec_end = i;
        char *owner, *old = k ? key_value(lines[i], k, &owner) : NULL;
        if (old) {
            free(lines[i]);
            if (v) {
                lines[i] = malloc(strlen(k) + strlen(v) + 2);
                sprintf(lines[i], "%s=%s", k, v);
            } else lines[i] = NULL;
            done = 1;
        }
        if (k) free(owner);
    }
    if (sec && k) {
        f = fopen(path, "w");
        if (f) {
            for (int i = 0; i < n; i++) {
                if (lines[i]) fprintf(f, "%s\n", lines[i]);
                if (!done && v && i == sec_end) { fprintf(f, "%s=%s\n", k, v); done = 1; }
            }
            if (!done && v) fprintf(f, "[%s]\n%s=%s\n", sec, k, v);
            fclose(f);
        }
    }
    for (int i = 0; i < n; i++) free(lines[i]);
    free(lines); free(sec); free(k); free(v); free(path);
    return f != NULL;
}
