/*
 * Stands in for the controller's native communication library libacp (client side libacp_*,
 * component side libacpcmp_*), with the exports, signatures and packed layouts that
 * ACPNativeMethods binds (cdecl). Every call is carried over TCP to the device stand-in
 * (stubs/AcpDevice) at ACP_DEVICE_ENDPOINT ("host:port", loopback only, default 127.0.0.1:16100);
 * the device id a caller names only picks one of the devices that stand-in holds.
 * Callbacks run on threads of this library with no lock held.
 *
 * Wire frame (little endian): u32 length of the rest, u8 type, u16 port, u32 group, u32 offset,
 * u32 invoke, i32 err, u16 topic length, topic bytes, data bytes.
 */
#define _GNU_SOURCE
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <errno.h>
#include <pthread.h>
#include <unistd.h>
#include <time.h>
#include <fcntl.h>
#include <poll.h>
#include <sys/socket.h>
#include <netinet/in.h>
#include <netinet/tcp.h>
#include <arpa/inet.h>

#define EXPORT __attribute__((visibility("default")))

enum { F_HELLO = 1, F_REQ, F_RSP, F_EVT, F_PUB, F_SUB, F_UNSUB, F_ROUTE, F_UNROUTE, F_SCAN,
       F_FILE_BEGIN, F_FILE_DATA, F_FILE_END, F_FILE_ABORT };

enum { E_CONN_SUCCESS = 1, E_NO_CONN = 3, E_CONN_REFUSED = 4, E_CONN_LOST = 5, E_CONN_TIMEOUT = 6,
       E_INVALID_DEVICEID = 4097, E_PORT_UNREGISTER = 4102, E_MESSAGE_TIMEOUT = 4104,
       E_NONSUPPORT_CONNPROTOCOL = 4107, E_SEND_ERROR = 4113, E_ILLEGAL_PARAM = 4117,
       E_UNKNOWN_CONNTYPE = 4118, E_NOT_EXIST_VAILD_REQUEST = 4121, E_INVAILD_HANDLER = 8193,
       E_INVAILD_INPUT_PARAM = 8196, E_INVAILD_BUFF_LENGTH = 8199, E_NOMEMORY = 8200,
       E_FILE_NO_EXIST = 12290, E_TRANSFER_FAULT = 12294 };

typedef struct { uint8_t b[6]; } __attribute__((packed)) acp_id_t;
typedef struct { acp_id_t id; uint16_t port; } __attribute__((packed)) acp_addr_t;
typedef struct { uint8_t status; uint16_t cmd; uint32_t invoke, group, offset, err; void *conn; } __attribute__((packed)) msg_req_t;
typedef struct { uint32_t id, version; char name[32]; } cmp_info_t;
typedef struct { char ip[32], prod[32], mac[32], serial[32], sn[32], devid[32], acpver[32], rtever[32], osver[256], host[32]; } acp_device_t;
typedef struct { uint8_t type; uint16_t port; uint32_t group, offset, invoke; int32_t err; uint16_t tlen; } __attribute__((packed)) hdr_t;

typedef void (*conn_cb_t)(acp_id_t *id, void *ctx, int rc);
typedef void (*router_cb_t)(uint16_t port, uint8_t *msg, uint32_t len, void *ctx);
typedef void (*cmp_router_cb_t)(uint16_t port, void *data, uint32_t len, msg_req_t req, void *ctx);
typedef void (*sub_client_cb_t)(uint32_t group, uint32_t offset, const char *topic, void *data, uint32_t len, void *ctx);
typedef void (*sub_server_cb_t)(const char *topic, uint32_t group, uint32_t offset, void *data, uint32_t len, void *ctx);
typedef void (*scan_cb_t)(acp_device_t dev, void *ctx);
typedef int (*file_cb_t)(acp_id_t id, int32_t transfer, float progress, int32_t err, int32_t status, void *ctx);

typedef struct { hdr_t h; char *topic; uint8_t *data; uint32_t len; uint8_t *raw; } frame_t;
typedef struct pend { struct pend *next; uint32_t invoke; int done; frame_t f; } pend_t;
typedef struct ev { struct ev *next; int rc; frame_t f; } ev_t;
typedef struct sub { struct sub *next; char *topic; void *cb; void *ctx; } sub_t;
typedef struct route { struct route *next; uint32_t port; void *cb; void *ctx; } route_t;

typedef struct inst {
    struct inst *next;
    int cmp, fd, connecting, closing, delay, loop_on, npend;
    acp_id_t id;
    char name[33];
    conn_cb_t conn_cb;
    void *conn_ctx;
    uint32_t next_invoke;
    pend_t *pend;
    ev_t *evh, *evt;
    sub_t *subs;
    route_t *routes;
    pthread_mutex_t mu, wmu;
    pthread_cond_t cv;
    pthread_t reader, loop;
} inst_t;

static __thread int tl_err;
static __thread inst_t *tl_inst;
static __thread uint32_t tl_invoke;
static pthread_mutex_t g_mu = PTHREAD_MUTEX_INITIALIZER;
static inst_t *g_insts;

static int fail(int e) { tl_err = e; return -1; }

/* ---------- frames ---------- */

static int write_all(int fd, const uint8_t *p, size_t n)
{
    while (n > 0) {
        ssize_t w = send(fd, p, n, MSG_NOSIGNAL);
        if (w <= 0) { if (w < 0 && errno == EINTR) continue; return -1; }
        p += w; n -= (size_t)w;
    }
    return 0;
}

static int read_all(int fd, uint8_t *p, size_t n, int timeout_ms)
{
    while (n > 0) {
        if (timeout_ms >= 0) {
            struct pollfd pf = { fd, POLLIN, 0 };
            if (poll(&pf, 1, timeout_ms) <= 0) return -1;
        }
        ssize_t r = recv(fd, p, n, 0);
        if (r <= 0) { if (r < 0 && errno == EINTR) continue; return -1; }
        p += r; n -= (size_t)r;
    }
    return 0;
}

static int send_frame(int fd, uint8_t type, uint16_t port, uint32_t group, uint32_t offset, uint32_t invoke,
                      int32_t err, const char *topic, const void *data, uint32_t len)
{
    uint16_t tlen = topic ? (uint16_t)strlen(topic) : 0;
    uint32_t body = sizeof(hdr_t) + tlen + len;
    uint8_t *buf = malloc(4 + body);
    if (!buf) return -1;
    hdr_t h = { type, port, group, offset, invoke, err, tlen };
    memcpy(buf, &body, 4);
    memcpy(buf + 4, &h, sizeof h);
    if (tlen) memcpy(buf + 4 + sizeof h, topic, tlen);
    if (len) memcpy(buf + 4 + sizeof h + tlen, data, len);
    int rc = write_all(fd, buf, 4 + body);
    free(buf);
    return rc;
}

static int recv_frame(int fd, frame_t *f, int timeout_ms)
{
    uint32_t body;
    if (read_all(fd, (uint8_t *)&body, 4, timeout_ms) < 0 || body < sizeof(hdr_t)) return -1;
    f->raw = malloc(body + 1);
    if (!f->raw || read_all(fd, f->raw, body, timeout_ms) < 0) { free(f->raw); return -1; }
    memcpy(&f->h, f->raw, sizeof f->h);
    if (sizeof(hdr_t) + f->h.tlen > body) { free(f->raw); return -1; }
    f->topic = strndup((char *)f->raw + sizeof(hdr_t), f->h.tlen);
    f->data = f->raw + sizeof(hdr_t) + f->h.tlen;
    f->len = body - sizeof(hdr_t) - f->h.tlen;
    return 0;
}

static void free_frame(frame_t *f) { free(f->raw); free(f->topic); f->raw = NULL; f->topic = NULL; }

/* ---------- connection to the device stand-in ---------- */

static int dial(int timeout_ms, int *err)
{
    char ep[128] = "127.0.0.1:16100";
    const char *env = getenv("ACP_DEVICE_ENDPOINT");
    if (env && *env) snprintf(ep, sizeof ep, "%s", env);
    char *colon = strrchr(ep, ':');
    struct sockaddr_in sa = { .sin_family = AF_INET };
    if (colon) { *colon = 0; sa.sin_port = htons((uint16_t)atoi(colon + 1)); }
    if (!colon || inet_pton(AF_INET, ep, &sa.sin_addr) != 1 || (ntohl(sa.sin_addr.s_addr) >> 24) != 127) {
        *err = E_ILLEGAL_PARAM; /* only loopback endpoints are allowed */
        return -1;
    }
    int fd = socket(AF_INET, SOCK_STREAM | SOCK_CLOEXEC | SOCK_NONBLOCK, 0);
    if (fd < 0) { *err = E_NOMEMORY; return -1; }
    int rc = connect(fd, (struct sockaddr *)&sa, sizeof sa);
    if (rc < 0 && errno == EINPROGRESS) {
        struct pollfd pf = { fd, POLLOUT, 0 };
        int so = 0; socklen_t sl = sizeof so;
        if (poll(&pf, 1, timeout_ms > 0 ? timeout_ms : 1000) <= 0) { close(fd); *err = E_CONN_TIMEOUT; return -1; }
        getsockopt(fd, SOL_SOCKET, SO_ERROR, &so, &sl);
        rc = so ? -1 : 0;
    }
    if (rc < 0) { close(fd); *err = E_CONN_REFUSED; return -1; }
    fcntl(fd, F_SETFL, fcntl(fd, F_GETFL) & ~O_NONBLOCK);
    int one = 1;
    struct timeval tv = { 5, 0 };
    setsockopt(fd, IPPROTO_TCP, TCP_NODELAY, &one, sizeof one);
    setsockopt(fd, SOL_SOCKET, SO_SNDTIMEO, &tv, sizeof tv);
    return fd;
}

/* Connects and names the device (and the component, if any); the stand-in answers with an error
 * code, e.g. when it holds no device of that id. */
static int open_device(acp_id_t id, const char *name, int timeout_ms, int *err)
{
    frame_t f;
    int fd = dial(timeout_ms, err);
    if (fd < 0) return -1;
    if (send_frame(fd, F_HELLO, 0, 0, 0, 0, 0, name, id.b, 6) < 0 ||
        recv_frame(fd, &f, timeout_ms > 0 ? timeout_ms : 1000) < 0) {
        close(fd); *err = E_CONN_TIMEOUT; return -1;
    }
    *err = f.h.err;
    free_frame(&f);
    if (*err) { close(fd); return -1; }
    return fd;
}

static void push_event(inst_t *in, int rc, frame_t *f)
{
    ev_t *e = calloc(1, sizeof *e);
    if (!e) return;
    e->rc = rc;
    if (f) e->f = *f;
    if (in->evt) in->evt->next = e; else in->evh = e;
    in->evt = e;
    pthread_cond_broadcast(&in->cv);
}

/* Makes sure the instance holds a connection; subscriptions and routes are sent again on it, and
 * the loop is told (notify) of the new connection. */
static int ensure_conn(inst_t *in, int timeout_ms, int notify)
{
    pthread_mutex_lock(&in->mu);
    while (in->connecting && !in->closing) pthread_cond_wait(&in->cv, &in->mu);
    if (in->closing) { pthread_mutex_unlock(&in->mu); return fail(E_NO_CONN); }
    if (in->fd >= 0) { pthread_mutex_unlock(&in->mu); return 0; }
    in->connecting = 1;
    pthread_mutex_unlock(&in->mu);

    int err = 0;
    int fd = open_device(in->id, in->name, timeout_ms, &err);

    pthread_mutex_lock(&in->mu);
    if (fd >= 0) {
        for (sub_t *s = in->subs; s; s = s->next)
            send_frame(fd, F_SUB, 0, 0, 0, 0, 0, s->topic, NULL, 0);
        for (route_t *r = in->cmp ? in->routes : NULL; r; r = r->next)
            send_frame(fd, F_ROUTE, (uint16_t)r->port, 0, 0, 0, 0, NULL, NULL, 0);
        in->fd = fd;
        if (notify) push_event(in, E_CONN_SUCCESS, NULL);
    }
    in->connecting = 0;
    pthread_cond_broadcast(&in->cv);
    pthread_mutex_unlock(&in->mu);
    return fd >= 0 ? 0 : fail(err);
}

static int send_on(inst_t *in, uint8_t type, uint16_t port, uint32_t group, uint32_t offset, uint32_t invoke,
                   int32_t err, const char *topic, const void *data, uint32_t len)
{
    pthread_mutex_lock(&in->wmu);
    pthread_mutex_lock(&in->mu);
    int fd = in->fd;
    pthread_mutex_unlock(&in->mu);
    int rc = fd < 0 ? -1 : send_frame(fd, type, port, group, offset, invoke, err, topic, data, len);
    pthread_mutex_unlock(&in->wmu);
    return rc < 0 ? fail(fd < 0 ? E_NO_CONN : E_SEND_ERROR) : 0;
}

/* ---------- pending replies ---------- */

static void drop_pending(inst_t *in, uint32_t invoke)
{
    for (pend_t **pp = &in->pend; *pp; pp = &(*pp)->next)
        if ((*pp)->invoke == invoke) {
            pend_t *p = *pp;
            *pp = p->next;
            free_frame(&p->f);
            free(p);
            in->npend--;
            return;
        }
}

static uint32_t add_pending(inst_t *in)
{
    pend_t *p = calloc(1, sizeof *p);
    if (in->npend >= 64) { /* replies nobody collected (sends without a receive) */
        pend_t *q = in->pend;
        while (q->next) q = q->next;
        drop_pending(in, q->invoke);
    }
    p->invoke = ++in->next_invoke;
    p->next = in->pend;
    in->pend = p;
    in->npend++;
    return p->invoke;
}

static pend_t *find_pending(inst_t *in, uint32_t invoke)
{
    for (pend_t *p = in->pend; p; p = p->next)
        if (p->invoke == invoke) return p;
    return NULL;
}

/* Waits for the reply to invoke (mu held); returns it with the pending entry removed, or NULL. */
static int wait_pending(inst_t *in, uint32_t invoke, int timeout_ms, frame_t *out)
{
    struct timespec ts;
    clock_gettime(CLOCK_REALTIME, &ts);
    ts.tv_sec += timeout_ms / 1000;
    ts.tv_nsec += (long)(timeout_ms % 1000) * 1000000L;
    if (ts.tv_nsec >= 1000000000L) { ts.tv_sec++; ts.tv_nsec -= 1000000000L; }
    pend_t *p;
    while ((p = find_pending(in, invoke)) && !p->done && !in->closing)
        if (pthread_cond_timedwait(&in->cv, &in->mu, &ts) == ETIMEDOUT) break;
    if (!p) return fail(E_NOT_EXIST_VAILD_REQUEST);
    if (!p->done) { drop_pending(in, invoke); return fail(in->closing ? E_NO_CONN : E_MESSAGE_TIMEOUT); }
    *out = p->f;
    p->f.raw = NULL; p->f.topic = NULL;
    drop_pending(in, invoke);
    return out->h.err ? (free_frame(out), fail(out->h.err)) : 0;
}

/* Sends a control frame and waits for the stand-in's answer. */
static int rpc(inst_t *in, uint8_t type, uint16_t port, const char *topic)
{
    if (ensure_conn(in, 1000, 1) < 0) return -1;
    pthread_mutex_lock(&in->mu);
    uint32_t invoke = add_pending(in);
    pthread_mutex_unlock(&in->mu);
    int rc = send_on(in, type, port, 0, 0, invoke, 0, topic, NULL, 0);
    frame_t f;
    pthread_mutex_lock(&in->mu);
    if (rc == 0) rc = wait_pending(in, invoke, 2000, &f);
    else drop_pending(in, invoke);
    pthread_mutex_unlock(&in->mu);
    if (rc == 0) free_frame(&f);
    return rc;
}

/* ---------- threads ---------- */

static void *reader_main(void *arg)
{
    inst_t *in = arg;
    for (;;) {
        pthread_mutex_lock(&in->mu);
        while (!in->closing && in->fd < 0) {
            if (in->delay > 0 && in->loop_on) {
                struct timespec ts;
                clock_gettime(CLOCK_REALTIME, &ts);
                ts.tv_sec += in->delay;
                pthread_cond_timedwait(&in->cv, &in->mu, &ts);
                if (!in->closing && in->fd < 0 && !in->connecting) {
                    pthread_mutex_unlock(&in->mu);
                    ensure_conn(in, 1000, 1);
                    pthread_mutex_lock(&in->mu);
                }
            } else {
                pthread_cond_wait(&in->cv, &in->mu);
            }
        }
        int fd = in->fd, closing = in->closing;
        pthread_mutex_unlock(&in->mu);
        if (closing) break;

        frame_t f;
        while (recv_frame(fd, &f, -1) == 0) {
            pthread_mutex_lock(&in->mu);
            pend_t *p;
            if (f.h.type == F_RSP && (p = find_pending(in, f.h.invoke)) && !p->done) {
                p->f = f;
                p->done = 1;
                pthread_cond_broadcast(&in->cv);
            } else if (f.h.type == F_REQ || f.h.type == F_EVT || f.h.type == F_PUB) {
                push_event(in, 0, &f);
            } else {
                free_frame(&f);
            }
            pthread_mutex_unlock(&in->mu);
        }

        pthread_mutex_lock(&in->wmu);
        pthread_mutex_lock(&in->mu);
        if (in->fd == fd) {
            close(fd);
            in->fd = -1;
            if (!in->closing) push_event(in, E_CONN_LOST, NULL);
        }
        pthread_cond_broadcast(&in->cv);
        pthread_mutex_unlock(&in->mu);
        pthread_mutex_unlock(&in->wmu);
    }
    return NULL;
}

static void dispatch(inst_t *in, ev_t *e)
{
    if (e->rc) {
        if (in->conn_cb) { acp_id_t id = in->id; in->conn_cb(&id, in->conn_ctx, e->rc); }
        return;
    }
    frame_t *f = &e->f;
    if (f->h.type == F_PUB) {
        sub_t hits[16];
        int n = 0;
        pthread_mutex_lock(&in->mu);
        for (sub_t *s = in->subs; s && n < 16; s = s->next)
            if (strcmp(s->topic, f->topic) == 0) hits[n++] = *s;
        pthread_mutex_unlock(&in->mu);
        for (int i = 0; i < n; i++) {
            if (in->cmp) ((sub_server_cb_t)hits[i].cb)(f->topic, f->h.group, f->h.offset, f->data, f->len, hits[i].ctx);
            else ((sub_client_cb_t)hits[i].cb)(f->h.group, f->h.offset, f->topic, f->data, f->len, hits[i].ctx);
        }
        return;
    }
    route_t r = { 0 };
    pthread_mutex_lock(&in->mu);
    for (route_t *q = in->routes; q; q = q->next)
        if (q->port == f->h.port) r = *q;
    pthread_mutex_unlock(&in->mu);
    if (f->h.type == F_EVT && r.cb) {
        ((router_cb_t)r.cb)(f->h.port, f->data, f->len, r.ctx);
    } else if (f->h.type == F_REQ) {
        if (!r.cb) { send_on(in, F_RSP, f->h.port, 0, 0, f->h.invoke, E_PORT_UNREGISTER, NULL, NULL, 0); return; }
        msg_req_t req = { 0, 0, f->h.invoke, f->h.group, f->h.offset, 0, in };
        ((cmp_router_cb_t)r.cb)(f->h.port, f->data, f->len, req, r.ctx);
    }
}

static void *loop_main(void *arg)
{
    inst_t *in = arg;
    pthread_mutex_lock(&in->mu);
    for (;;) {
        while (in->loop_on && !in->closing && !in->evh) pthread_cond_wait(&in->cv, &in->mu);
        if (!in->loop_on || in->closing) break;
        ev_t *e = in->evh;
        in->evh = e->next;
        if (!in->evh) in->evt = NULL;
        pthread_mutex_unlock(&in->mu);
        dispatch(in, e);
        free_frame(&e->f);
        free(e);
        pthread_mutex_lock(&in->mu);
    }
    pthread_mutex_unlock(&in->mu);
    return NULL;
}

static void join_or_detach(pthread_t t)
{
    if (pthread_equal(t, pthread_self())) pthread_detach(t);
    else pthread_join(t, NULL);
}

/* ---------- instances ---------- */

static inst_t *lookup(void *h)
{
    pthread_mutex_lock(&g_mu);
    inst_t *in = g_insts;
    while (in && in != h) in = in->next;
    pthread_mutex_unlock(&g_mu);
    if (!in) tl_err = E_INVAILD_HANDLER;
    return in;
}

static inst_t *create(acp_id_t id, int cmp, const char *name, int timeout_ms, conn_cb_t cb, void *ctx)
{
    inst_t *in = calloc(1, sizeof *in);
    if (!in) { tl_err = E_NOMEMORY; return NULL; }
    in->fd = -1;
    in->cmp = cmp;
    in->id = id;
    snprintf(in->name, sizeof in->name, "%s", name ? name : "");
    in->conn_cb = cb;
    in->conn_ctx = ctx;
    pthread_mutex_init(&in->mu, NULL);
    pthread_mutex_init(&in->wmu, NULL);
    pthread_cond_init(&in->cv, NULL);
    if (ensure_conn(in, timeout_ms, 0) < 0) {
        free(in);
        return NULL;
    }
    if (cb) cb(&in->id, ctx, E_CONN_SUCCESS); /* the first connection is told before create returns */
    pthread_create(&in->reader, NULL, reader_main, in);
    pthread_mutex_lock(&g_mu);
    in->next = g_insts;
    g_insts = in;
    pthread_mutex_unlock(&g_mu);
    return in;
}

static int loop_stop(inst_t *in)
{
    pthread_mutex_lock(&in->mu);
    int on = in->loop_on;
    in->loop_on = 0;
    pthread_cond_broadcast(&in->cv);
    pthread_mutex_unlock(&in->mu);
    if (on) join_or_detach(in->loop);
    return 0;
}

/* The instance's memory is kept (a late call on a released handle finds it gone from the list). */
static int release(void *h)
{
    pthread_mutex_lock(&g_mu);
    inst_t **pp = &g_insts;
    while (*pp && *pp != h) pp = &(*pp)->next;
    inst_t *in = *pp;
    if (in) *pp = in->next;
    pthread_mutex_unlock(&g_mu);
    if (!in) return fail(E_INVAILD_HANDLER);
    loop_stop(in);
    pthread_mutex_lock(&in->mu);
    in->closing = 1;
    if (in->fd >= 0) shutdown(in->fd, SHUT_RDWR);
    pthread_cond_broadcast(&in->cv);
    pthread_mutex_unlock(&in->mu);
    join_or_detach(in->reader);
    pthread_mutex_lock(&in->mu);
    while (in->pend) drop_pending(in, in->pend->invoke);
    while (in->evh) { ev_t *e = in->evh; in->evh = e->next; free_frame(&e->f); free(e); }
    in->evt = NULL;
    while (in->subs) { sub_t *s = in->subs; in->subs = s->next; free(s->topic); free(s); }
    while (in->routes) { route_t *r = in->routes; in->routes = r->next; free(r); }
    pthread_mutex_unlock(&in->mu);
    return 0;
}

static int parse_id(const char *s, acp_id_t *id)
{
    unsigned v[6] = { 0, 0, 0, 0, 1, 1 };
    char tail;
    int n = s ? sscanf(s, "%u.%u.%u.%u.%u.%u%c", &v[0], &v[1], &v[2], &v[3], &v[4], &v[5], &tail) : 0;
    if (n != 4 && n != 6) return fail(E_INVALID_DEVICEID);
    for (int i = 0; i < 6; i++) {
        if (v[i] > 255) return fail(E_INVALID_DEVICEID);
        id->b[i] = (uint8_t)v[i];
    }
    return 0;
}

static acp_id_t local_id(void)
{
    acp_id_t id = { { 127, 0, 0, 1, 1, 1 } };
    return id;
}

/* ---------- libacp: client ---------- */

EXPORT int libacp_init(void) { return 0; }

EXPORT int libacp_version(int *major, int *minor, int *patch)
{
    *major = 1; *minor = 0; *patch = 0;
    return 0;
}

EXPORT int libacp_makeAcpDeviceId(const char *host, acp_id_t *id) { return parse_id(host, id); }

EXPORT int libacp_makeAcpDeviceAddr(const char *host, uint16_t port, acp_addr_t *addr)
{
    acp_id_t id;
    if (parse_id(host, &id) < 0) return -1;
    addr->id = id;
    addr->port = port;
    return 0;
}

EXPORT void *libacp_createInstanceEx(acp_id_t *id, int type, int timeout_ms, conn_cb_t cb, void *ctx)
{
    if (type == 1) { tl_err = E_NONSUPPORT_CONNPROTOCOL; return NULL; }
    return create(type == 0 ? *id : local_id(), 0, NULL, timeout_ms, cb, ctx);
}

EXPORT void *libacp_createInstance(acp_id_t *id, int unused)
{
    (void)unused;
    return create(*id, 0, NULL, 1000, NULL, NULL);
}

/* The configuration is copied: TCP {id, callback, context}; shared memory and unix socket
 * {callback, context} reach the device of this machine; dual shared memory {group, size, callback, context}. */
EXPORT void *libacp_createInstanceV2(int type, const uint8_t *cfg, int size, int timeout_ms)
{
    acp_id_t id = local_id();
    void *cb, *ctx;
    int at;
    switch (type) {
    case 0: at = 6; if (size >= 22) memcpy(&id, cfg, 6); break;
    case 2: case 4: at = 0; break;
    case 3: at = 8; break;
    case 1: tl_err = E_NONSUPPORT_CONNPROTOCOL; return NULL;
    default: tl_err = E_UNKNOWN_CONNTYPE; return NULL;
    }
    if (!cfg || size < at + 16) { tl_err = E_INVAILD_INPUT_PARAM; return NULL; }
    memcpy(&cb, cfg + at, sizeof cb);
    memcpy(&ctx, cfg + at + 8, sizeof ctx);
    return create(id, 0, NULL, timeout_ms, (conn_cb_t)cb, ctx);
}

EXPORT int libacp_sync_send(void *h, uint16_t port, uint32_t group, uint32_t offset, const uint8_t *data, int len, int timeout_ms)
{
    inst_t *in = lookup(h);
    if (!in) return -1;
    if (len < 0 || (len > 0 && !data)) return fail(E_INVAILD_INPUT_PARAM);
    if (ensure_conn(in, timeout_ms, 1) < 0) return -1;
    pthread_mutex_lock(&in->mu);
    if (tl_inst == in) drop_pending(in, tl_invoke);
    uint32_t invoke = add_pending(in);
    pthread_mutex_unlock(&in->mu);
    tl_inst = in;
    tl_invoke = invoke;
    if (send_on(in, F_REQ, port, group, offset, invoke, 0, NULL, data, (uint32_t)len) < 0) {
        pthread_mutex_lock(&in->mu);
        drop_pending(in, invoke);
        pthread_mutex_unlock(&in->mu);
        tl_inst = NULL;
        return -1;
    }
    return 0;
}

/* Receives the reply to this thread's last send on the handle. */
EXPORT int libacp_sync_recv(void *h, uint16_t *port, uint8_t *buf, int cap, int timeout_ms)
{
    inst_t *in = lookup(h);
    if (!in) return -1;
    if (tl_inst != in) return fail(E_NOT_EXIST_VAILD_REQUEST);
    tl_inst = NULL;
    frame_t f;
    pthread_mutex_lock(&in->mu);
    int rc = wait_pending(in, tl_invoke, timeout_ms, &f);
    pthread_mutex_unlock(&in->mu);
    if (rc < 0) return -1;
    if (f.len > (uint32_t)cap) { free_frame(&f); return fail(E_INVAILD_BUFF_LENGTH); }
    if (f.len) memcpy(buf, f.data, f.len);
    if (port) *port = f.h.port;
    rc = (int)f.len;
    free_frame(&f);
    return rc;
}

static int add_route(void *h, uint32_t port, void *cb, void *ctx)
{
    inst_t *in = lookup(h);
    if (!in) return -1;
    if (!cb) return fail(E_INVAILD_INPUT_PARAM);
    pthread_mutex_lock(&in->mu);
    route_t *r = in->routes;
    while (r && r->port != port) r = r->next;
    if (!r) {
        r = calloc(1, sizeof *r);
        r->port = port;
        r->next = in->routes;
        in->routes = r;
    }
    r->cb = cb;
    r->ctx = ctx;
    pthread_mutex_unlock(&in->mu);
    return in->cmp ? rpc(in, F_ROUTE, (uint16_t)port, NULL) : 0;
}

EXPORT int libacp__registerRouterEvent(void *h, uint32_t port, router_cb_t cb, void *ctx)
{
    return add_route(h, port, (void *)cb, ctx);
}

EXPORT int libacp__unregisterRouterEvent(void *h, uint32_t port)
{
    inst_t *in = lookup(h);
    if (!in) return -1;
    pthread_mutex_lock(&in->mu);
    route_t **pp = &in->routes;
    while (*pp && (*pp)->port != port) pp = &(*pp)->next;
    route_t *r = *pp;
    if (r) *pp = r->next;
    pthread_mutex_unlock(&in->mu);
    free(r);
    return r ? 0 : fail(E_PORT_UNREGISTER);
}

/* Starts the thread that runs the callbacks; a loop that already runs is left as it is. */
EXPORT int libacp_loop_start(void *h)
{
    inst_t *in = lookup(h);
    if (!in) return -1;
    pthread_mutex_lock(&in->mu);
    if (!in->loop_on) {
        in->loop_on = 1;
        pthread_create(&in->loop, NULL, loop_main, in);
        pthread_cond_broadcast(&in->cv);
    }
    pthread_mutex_unlock(&in->mu);
    return 0;
}

EXPORT int libacp_loop_stop(void *h)
{
    inst_t *in = lookup(h);
    return in ? loop_stop(in) : -1;
}

EXPORT int libacp_reconnect_delay_set(void *h, int seconds)
{
    inst_t *in = lookup(h);
    if (!in) return -1;
    pthread_mutex_lock(&in->mu);
    in->delay = seconds;
    pthread_cond_broadcast(&in->cv);
    pthread_mutex_unlock(&in->mu);
    return 0;
}

EXPORT int libacp_get_errno(void) { return tl_err; }

EXPORT const char *libacp_strerror(int e)
{
    switch (e) {
    case 0: return "success";
    case E_CONN_SUCCESS: return "connected";
    case E_NO_CONN: return "no connection";
    case E_CONN_REFUSED: return "connection refused";
    case E_CONN_LOST: return "connection lost";
    case E_CONN_TIMEOUT: return "connection timeout";
    case 7: return "host unreachable";
    case E_INVALID_DEVICEID: return "invalid device id";
    case E_PORT_UNREGISTER: return "port not registered";
    case E_MESSAGE_TIMEOUT: return "message timeout";
    case E_INVAILD_HANDLER: return "invalid handle";
    case E_INVAILD_BUFF_LENGTH: return "buffer too small";
    case E_FILE_NO_EXIST: return "file does not exist";
    default: return "error";
    }
}

static int publish(void *h, uint32_t group, uint32_t offset, const char *topic, const void *data, uint32_t len)
{
    inst_t *in = lookup(h);
    if (!in) return -1;
    if (!topic || (len && !data)) return fail(E_INVAILD_INPUT_PARAM);
    if (ensure_conn(in, 1000, 1) < 0) return -1;
    return send_on(in, F_PUB, 0, group, offset, 0, 0, topic, data, len);
}

static int subscribe(void *h, const char *topic, void *cb, void *ctx)
{
    inst_t *in = lookup(h);
    if (!in) return -1;
    if (!topic || !cb) return fail(E_INVAILD_INPUT_PARAM);
    pthread_mutex_lock(&in->mu);
    sub_t *s = in->subs;
    while (s && strcmp(s->topic, topic)) s = s->next;
    if (!s) {
        s = calloc(1, sizeof *s);
        s->topic = strdup(topic);
        s->next = in->subs;
        in->subs = s;
    }
    s->cb = cb;
    s->ctx = ctx;
    pthread_mutex_unlock(&in->mu);
    return rpc(in, F_SUB, 0, topic);
}

static int unsubscribe(void *h, const char *topic)
{
    inst_t *in = lookup(h);
    if (!in) return -1;
    if (!topic) return fail(E_INVAILD_INPUT_PARAM);
    pthread_mutex_lock(&in->mu);
    sub_t **pp = &in->subs;
    while (*pp && strcmp((*pp)->topic, topic)) pp = &(*pp)->next;
    sub_t *s = *pp;
    if (s) *pp = s->next;
    pthread_mutex_unlock(&in->mu);
    if (!s) return 0;
    free(s->topic);
    free(s);
    return rpc(in, F_UNSUB, 0, topic);
}

EXPORT int libacp_publish(void *h, uint32_t group, uint32_t offset, const char *topic, void *data, uint32_t len)
{
    return publish(h, group, offset, topic, data, len);
}

EXPORT int libacp_subscribe(void *h, const char *topic, sub_client_cb_t cb, void *ctx)
{
    return subscribe(h, topic, (void *)cb, ctx);
}

EXPORT int libacp_unsubscribe(void *h, const char *topic) { return unsubscribe(h, topic); }

EXPORT int libacp_releaseInstance(void *h) { return release(h); }

/* ---------- device scan ---------- */

static pthread_mutex_t scan_mu = PTHREAD_MUTEX_INITIALIZER;
static pthread_t scan_thread;
static int scan_on;
static scan_cb_t scan_cb;
static void *scan_ctx;

static int scanning(void)
{
    pthread_mutex_lock(&scan_mu);
    int on = scan_on;
    pthread_mutex_unlock(&scan_mu);
    return on;
}

/* Asks the stand-in for the devices it holds, once a second, until the scan is stopped. */
static void *scan_main(void *arg)
{
    (void)arg;
    while (scanning()) {
        int err;
        int fd = dial(500, &err);
        if (fd >= 0 && send_frame(fd, F_SCAN, 0, 0, 0, 0, 0, NULL, NULL, 0) == 0) {
            frame_t f;
            while (scanning() && recv_frame(fd, &f, 1000) == 0 && f.len == sizeof(acp_device_t)) {
                acp_device_t dev;
                memcpy(&dev, f.data, sizeof dev);
                free_frame(&f);
                pthread_mutex_lock(&scan_mu);
                scan_cb_t cb = scan_cb;
                void *ctx = scan_ctx;
                pthread_mutex_unlock(&scan_mu);
                if (cb) cb(dev, ctx);
            }
        }
        if (fd >= 0) close(fd);
        for (int i = 0; i < 10 && scanning(); i++) usleep(100000);
    }
    return NULL;
}

EXPORT int libacp_registerAcpScanEvent(scan_cb_t cb, void *ctx)
{
    pthread_mutex_lock(&scan_mu);
    scan_cb = cb;
    scan_ctx = ctx;
    pthread_mutex_unlock(&scan_mu);
    return 0;
}

EXPORT int libacp_startAcpScan(void)
{
    pthread_mutex_lock(&scan_mu);
    int on = scan_on;
    if (!on) {
        scan_on = 1;
        pthread_create(&scan_thread, NULL, scan_main, NULL);
    }
    pthread_mutex_unlock(&scan_mu);
    return 0;
}

EXPORT int libacp_stopAcpScan(void)
{
    pthread_mutex_lock(&scan_mu);
    int on = scan_on;
    scan_on = 0;
    pthread_mutex_unlock(&scan_mu);
    if (on) join_or_detach(scan_thread);
    return 0;
}

EXPORT int libacp_destory(void)
{
    libacp_stopAcpScan();
    for (;;) {
        pthread_mutex_lock(&g_mu);
        inst_t *in = g_insts;
        pthread_mutex_unlock(&g_mu);
        if (!in) return 0;
        release(in);
    }
}

/* ---------- file transfer ---------- */

typedef struct {
    acp_addr_t addr;
    uint32_t group, offset, id;
    FILE *file;
    long size;
    char *dst, *name;
    file_cb_t cb;
    void *ctx;
} job_t;

static uint32_t g_transfer;

/* Sends the file in chunks; status 1 in progress, 2 completed, 3 failed; a callback returning -1
 * stops the transfer and the device drops what it got. */
static void *transfer_main(void *arg)
{
    job_t *j = arg;
    int err = 0, status = 3;
    /* As a real channel set-up takes a moment, the first report comes after AcpFileTransfer has
     * returned the id that the caller files its callback under. */
    usleep(50 * 1000);
    int fd = open_device(j->addr.id, "", 3000, &err);
    uint8_t *chunk = malloc(65536);
    if (fd >= 0 && (!chunk || send_frame(fd, F_FILE_BEGIN, j->addr.port, j->group, j->offset, j->id, 0, j->dst, j->name, (uint32_t)strlen(j->name)) < 0)) {
        err = E_TRANSFER_FAULT;
    } else if (fd >= 0 && j->cb(j->addr.id, (int32_t)j->id, 0.0f, 0, 1, j->ctx) == -1) {
        send_frame(fd, F_FILE_ABORT, j->addr.port, 0, 0, j->id, 0, NULL, NULL, 0);
        err = -1;
    } else if (fd >= 0) {
        long sent = 0;
        size_t n;
        while ((n = fread(chunk, 1, 65536, j->file)) > 0) {
            if (send_frame(fd, F_FILE_DATA, j->addr.port, 0, 0, j->id, 0, NULL, chunk, (uint32_t)n) < 0) { err = E_TRANSFER_FAULT; break; }
            sent += (long)n;
            if (sent < j->size && j->cb(j->addr.id, (int32_t)j->id, (float)sent / (float)j->size, 0, 1, j->ctx) == -1) {
                send_frame(fd, F_FILE_ABORT, j->addr.port, 0, 0, j->id, 0, NULL, NULL, 0);
                err = -1;
                break;
            }
        }
        frame_t f;
        if (err == 0) {
            if (send_frame(fd, F_FILE_END, j->addr.port, 0, 0, j->id, 0, NULL, NULL, 0) < 0 || recv_frame(fd, &f, 30000) < 0)
                err = E_TRANSFER_FAULT;
            else { err = f.h.err; free_frame(&f); }
            if (err == 0) status = 2;
        }
    }
    if (err != -1) j->cb(j->addr.id, (int32_t)j->id, status == 2 ? 1.0f : 0.0f, err, status, j->ctx);
    if (fd >= 0) close(fd);
    free(chunk);
    fclose(j->file);
    free(j->dst);
    free(j->name);
    free(j);
    return NULL;
}

/* Returns the transfer id, 0 when the transfer cannot start. */
EXPORT uint32_t AcpFileTransfer(acp_addr_t addr, uint32_t group, uint32_t offset, const char *src, const char *dst,
                                file_cb_t cb, void *ctx)
{
    if (!src || !dst || !cb) { tl_err = E_INVAILD_INPUT_PARAM; return 0; }
    FILE *file = fopen(src, "rb");
    if (!file) { tl_err = E_FILE_NO_EXIST; return 0; }
    job_t *j = calloc(1, sizeof *j);
    const char *base = strrchr(src, '/');
    j->addr = addr;
    j->group = group;
    j->offset = offset;
    j->file = file;
    fseek(file, 0, SEEK_END);
    j->size = ftell(file);
    fseek(file, 0, SEEK_SET);
    j->dst = strdup(dst);
    j->name = strdup(base ? base + 1 : src);
    j->cb = cb;
    j->ctx = ctx;
    j->id = __atomic_add_fetch(&g_transfer, 1, __ATOMIC_SEQ_CST);
    pthread_t t;
    pthread_create(&t, NULL, transfer_main, j);
    pthread_detach(t);
    return j->id;
}

/* ---------- libacpcmp: component server ---------- */

EXPORT int libacpcmp_init(void) { return 0; }

EXPORT int libacpcmp_finit(void) { return 0; }

/* Registers the component with the device of this machine. */
EXPORT void *libacpcmp_register(cmp_info_t *info, void *onControl, void *ctx, int *result)
{
    (void)onControl; (void)ctx;
    char name[33] = "";
    if (info) snprintf(name, sizeof name, "%.32s", info->name);
    inst_t *in = create(local_id(), 1, name, 1000, NULL, NULL);
    if (result) *result = in ? 0 : tl_err;
    return in;
}

EXPORT int libacpcmp_addrouter(void *h, uint32_t port, cmp_router_cb_t cb, void *ctx)
{
    return add_route(h, port, (void *)cb, ctx);
}

EXPORT int libacpcmp_loop_start(void *h) { return libacp_loop_start(h); }

EXPORT int libacpcmp_publish(void *h, uint32_t group, uint32_t offset, const char *topic, void *data, uint32_t len)
{
    return publish(h, group, offset, topic, data, len);
}

EXPORT int libacpcmp_subscribe(void *h, const char *topic, sub_server_cb_t cb, void *ctx)
{
    return subscribe(h, topic, (void *)cb, ctx);
}

EXPORT int libacpcmp_unsubscribe(void *h, const char *topic) { return unsubscribe(h, topic); }

EXPORT int libacpcmp_destory(void *h) { return release(h); }

/* Answers the request a router callback got; the reply goes back to the calling client. */
EXPORT int libacpcmp_send(msg_req_t req, uint32_t port, void *buf, uint32_t len, uint32_t timeout_ms, int *result)
{
    (void)timeout_ms;
    inst_t *in = lookup(req.conn);
    if (result) *result = (int)req.invoke;
    if (!in) return -1;
    return send_on(in, F_RSP, (uint16_t)port, req.group, req.offset, req.invoke, (int32_t)req.err, NULL, buf, len);
}

EXPORT int libacpcmp_get_errno(void) { return tl_err; }
