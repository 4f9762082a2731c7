"""Stand-in for Microsoft SQL Server, the DB engine, speaking TDS to Mono's SqlClient, tables kept in SQLite.

Usage: python3 sqlserver_standin.py --port PORT --user USER --password PASS --db FILE.sqlite --log RECORD.log [--data DIR]
Serves 127.0.0.1 only, one thread and one SQLite connection per TDS session, no TLS (PRELOGIN says ENCRYPT_NOT_SUP).
Handles LOGIN7 (TDS 7.2 and later; Mono sends 7.4), SQL batches, RPC (sp_executesql, procedures kept as
DATA/procs/NAME.sql), transaction-manager requests.
T-SQL is rewritten for SQLite (TOP, IF [NOT] EXISTS, GETDATE(), @@VERSION, INFORMATION_SCHEMA, [x], N'..', dbo.).
Every column goes back as NVARCHAR. Every statement, RPC and transaction request is appended to the --log record.
"""
import argparse, datetime, decimal, itertools, os, re, socketserver, sqlite3, struct, threading, uuid

VERSION = 'Microsoft SQL Server 2012 (stand-in: TDS over SQLite, sqlserver_standin.py) - 11.0.2100.60'
COLL = bytes([0x09, 0x04, 0xD0, 0x00, 0x34])  # SQL_Latin1_General_CP1_CI_AS (code page 1252)
CODEPAGES = {0x412: 'cp949', 0x411: 'cp932', 0x804: 'gbk', 0x404: 'cp950'}
TXN_IDS = itertools.count(1)
LOG_LOCK = threading.Lock()
ARGS = None

# ---------------------------------------------------------------- T-SQL to SQLite
TOKEN = re.compile(r"'(?:[^']|'')*'|\"[^\"]*\"|\[[^\]]*\]|--[^\n]*|/\*.*?\*/|.", re.S)
STARTERS = set('SELECT INSERT UPDATE DELETE CREATE DROP ALTER IF EXEC EXECUTE TRUNCATE GO DECLARE BEGIN COMMIT '
               'ROLLBACK WITH PRINT USE SET'.split())
NEXT_WORD = re.compile(r'(?:\s|--[^\n]*|/\*.*?\*/)*(\w+)', re.S)
EXEC_ARG = re.compile(r"\s*(?:(@\w+)\s*=\s*)?(N?'(?:[^']|'')*'|[-+]?\d+(?:\.\d+)?|NULL|0x[0-9A-F]*|@\w+)\s*(?:OUTPUT|OUT)?\s*(?:,|$)", re.I)
IF_EXISTS = re.compile(r'\s*IF\s+(NOT\s+)?EXISTS\s*\(', re.I)
INFO_TABLES = ("(SELECT name COLLATE NOCASE AS TABLE_NAME, 'dbo' AS TABLE_SCHEMA, 'NEOE' AS TABLE_CATALOG, "
               "'BASE TABLE' AS TABLE_TYPE FROM sqlite_master WHERE type = 'table')")
INFO_COLUMNS = ("(SELECT m.name COLLATE NOCASE AS TABLE_NAME, p.name COLLATE NOCASE AS COLUMN_NAME, p.type AS DATA_TYPE,"
                " p.cid + 1 AS ORDINAL_POSITION FROM sqlite_master m, pragma_table_info(m.name) p WHERE m.type = 'table')")
RULES = [(r'(\w+\.)?\bdbo\.', ''), (r'\bGETDATE\s*\(\s*\)', "datetime('now','localtime')"),
         (r'\bGETUTCDATE\s*\(\s*\)', "datetime('now')"), (r'@@VERSION\b', "'%s'" % VERSION),
         (r'@@ROWCOUNT\b', 'changes()'), (r'(@@IDENTITY\b|\bSCOPE_IDENTITY\s*\(\s*\))', 'last_insert_rowid()'),
         (r'\bISNULL\s*\(', 'IFNULL('), (r'\bDB_NAME\s*\(\s*\)', "'NEOE'"), (r'\bLEN\s*\(', 'LENGTH('), (r'\bWITH\s*\(\s*NOLOCK\s*\)', ''),
         (r'\(\s*MAX\s*\)', ''), (r'\bIDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)', ''),
         (r'\bINFORMATION_SCHEMA\.TABLES\b', INFO_TABLES), (r'\bINFORMATION_SCHEMA\.COLUMNS\b', INFO_COLUMNS)]
RULES = [(re.compile(p, re.I), r) for p, r in RULES]


def close_paren(s, i):
    """Index of the ')' closing the group open at i (or len(s)), skipping literals."""
    depth = 0
    for m in TOKEN.finditer(s, i):
        ch = m.group()
        depth += (ch == '(') - (ch == ')')
        if depth < 0:
            return m.start()
    return len(s)


def can_split(cur, word):
    """May a new statement start at a line beginning with `word`, after the text `cur`?"""
    c = cur.strip().upper()
    m = IF_EXISTS.match(c)
    if not c or word not in STARTERS or m and not c[close_paren(c, m.end()) + 1:].strip():
        return False
    if word == 'SET':
        return not c.startswith('UPDATE')
    if word in ('SELECT', 'WITH'):
        return not (re.search(r'\b(UNION|ALL|EXCEPT|INTERSECT|AS)$', c) or re.match(r'INSERT\b(?!.*\bVALUES\b)', c, re.S))
    return True


def split_sql(sql):
    """Split a batch at ';' and at line starts that begin a new statement; drop comments and GO."""
    out, cur, depth = [], [], 0
    for m in TOKEN.finditer(sql):
        t = m.group()
        if t.startswith('--') or t.startswith('/*'):
            cur.append(' ')
            continue
        depth += (t == '(') - (t == ')')
        nxt = NEXT_WORD.match(sql, m.end()) if t == '\n' else None
        if depth <= 0 and (t == ';' or nxt and can_split(''.join(cur), nxt.group(1).upper())):
            out.append(''.join(cur))
            cur, depth = [], 0
            if t == ';':
                continue
        cur.append(t)
    out.append(''.join(cur))
    return [s.strip() for s in out if s.strip() and s.strip().upper() != 'GO']


def rewrite(sql):
    """Rewrite one T-SQL statement for SQLite (outside string literals)."""
    parts = re.split(r"('(?:[^']|'')*')", sql)
    for i in range(0, len(parts), 2):
        code = re.sub(r'\b[Nn]$', '', parts[i]) if i + 1 < len(parts) else parts[i]  # N'..' -> '..'
        code = re.sub(r'\[([^\]]*)\]', lambda m: m.group(1) if re.fullmatch(r'\w+', m.group(1)) else '"%s"' % m.group(1), code)
        for pat, rep in RULES:
            code = pat.sub(rep.replace('\\', '\\\\'), code)
        parts[i] = code
    sql = re.sub(r'(?i)^\s*DELETE\s+(?!FROM\b)', 'DELETE FROM ', ''.join(parts).strip())
    while True:  # SELECT TOP n ... -> SELECT ... LIMIT n (at the end of the enclosing group)
        m = re.search(r'(?i)\bSELECT\s+(DISTINCT\s+)?TOP\s*\(?\s*(\d+)\s*\)?\s+', sql)
        if not m:
            return sql
        end = close_paren(sql, m.end())
        sql = '%sSELECT %s%s LIMIT %s%s' % (sql[:m.start()], m.group(1) or '', sql[m.end():end].rstrip(), m.group(2), sql[end:])


class Params(dict):
    """Named parameters for SQLite: keys upper-case without '@'; a missing name binds NULL."""
    def __getitem__(self, key):
        return self.get(key.lstrip('@').upper())


def show(v):
    if v is None:
        return 'NULL'
    if isinstance(v, (bytes, bytearray)):
        return '0x' + v.hex().upper()
    v = str(v) if isinstance(v, (int, float)) else "'%s'" % str(v).replace("'", "''")
    return v if len(v) <= 300 else v[:300] + '...'


def log(text):
    with LOG_LOCK, open(ARGS.log, 'a', encoding='utf-8') as f:
        f.write('%s %s\n' % (datetime.datetime.now().strftime('%Y-%m-%d %H:%M:%S'), re.sub(r'\s*[\r\n]+\s*', ' ', text)))


# ---------------------------------------------------------------- TDS value decoding (RPC parameters)
FIXED = {0x1F: 0, 0x30: 1, 0x32: 1, 0x34: 2, 0x38: 4, 0x3A: 4, 0x3B: 4, 0x3C: 8, 0x3D: 8, 0x3E: 8, 0x7A: 4, 0x7F: 8}
BYTELEN = {0x24, 0x26, 0x68, 0x6D, 0x6E, 0x6F}
USHORTLEN = {0xA5, 0xA7, 0xAD, 0xAF, 0xE7, 0xEF}
EPOCH = datetime.datetime(1900, 1, 1)


def read_plp(d, p):
    if struct.unpack_from('<Q', d, p)[0] == 0xFFFFFFFFFFFFFFFF:
        return None, p + 8
    p, out = p + 8, b''
    while True:
        n = struct.unpack_from('<I', d, p)[0]
        out, p = out + d[p + 4:p + 4 + n], p + 4 + n
        if n == 0:
            return out, p


def read_param(d, p):
    """One RPC parameter at d[p:] -> (name, python value, next position)."""
    n = d[p]
    name, p = d[p + 1:p + 1 + 2 * n].decode('utf-16-le'), p + 1 + 2 * n
    t, p, scale, coll = d[p + 1], p + 2, 0, COLL
    if t in FIXED:
        raw, p = d[p:p + FIXED[t]] if t != 0x1F else None, p + FIXED[t]
    elif t == 0xF1:
        raise ValueError('XML parameters are not supported')
    else:
        if t in BYTELEN or t in (0x6A, 0x6C, 0x29, 0x2A, 0x2B):
            scale = d[p] if t in (0x29, 0x2A, 0x2B) else d[p + 2] if t in (0x6A, 0x6C) else 0
            p += 3 if t in (0x6A, 0x6C) else 1
        if t in BYTELEN or t in (0x6A, 0x6C, 0x28, 0x29, 0x2A, 0x2B):
            n = d[p]
            raw, p = d[p + 1:p + 1 + n] if n else None, p + 1 + n
        elif t in USHORTLEN or t in (0x22, 0x23, 0x63):
            wide = t in (0x22, 0x23, 0x63)
            maxlen, p = struct.unpack_from('<I' if wide else '<H', d, p)[0], p + (4 if wide else 2)
            if t in (0xA7, 0xAF, 0xE7, 0xEF, 0x23, 0x63):
                coll, p = d[p:p + 5], p + 5
            if maxlen == 0xFFFF and not wide:
                raw, p = read_plp(d, p)
            else:
                n = struct.unpack_from('<I' if wide else '<H', d, p)[0]
                p += 4 if wide else 2
                raw, p = (None, p) if n in (0xFFFF, 0xFFFFFFFF) else (d[p:p + n], p + n)
        else:
            raise ValueError('unsupported parameter type 0x%02X' % t)
    return name, convert(t, raw, scale, coll), p


def convert(t, raw, scale, coll):
    if raw is None:
        return None
    if t in (0xE7, 0xEF, 0x63):
        return raw.decode('utf-16-le')
    if t in (0xA7, 0xAF, 0x23):
        return raw.decode(CODEPAGES.get(int.from_bytes(coll[:3], 'little') & 0xFFFFF, 'cp1252'), 'replace')
    if t in (0xA5, 0xAD, 0x22):
        return bytes(raw)
    if t in (0x30, 0x34, 0x38, 0x7F, 0x26):
        return int.from_bytes(raw, 'little', signed=len(raw) > 1)
    if t in (0x32, 0x68):
        return raw[0]
    if t in (0x3B, 0x3E, 0x6D):
        return struct.unpack('<f' if len(raw) == 4 else '<d', raw)[0]
    if t in (0x3C, 0x7A, 0x6E):
        v = (struct.unpack('<i', raw[:4])[0] << 32 | struct.unpack('<I', raw[4:])[0]) if len(raw) == 8 else struct.unpack('<i', raw)[0]
        return str(decimal.Decimal(v).scaleb(-4))
    if t in (0x3D, 0x3A, 0x6F):
        if len(raw) == 8:
            days, ticks = struct.unpack('<iI', raw)
            dt = EPOCH + datetime.timedelta(days=days, milliseconds=round(ticks * 10 / 3))
        else:
            dt = EPOCH + datetime.timedelta(days=struct.unpack('<H', raw[:2])[0], minutes=struct.unpack('<H', raw[2:])[0])
        return dt.isoformat(' ', 'milliseconds')
    if t in (0x6A, 0x6C):
        v = int.from_bytes(raw[1:], 'little')
        return str(decimal.Decimal(v if raw[0] else -v).scaleb(-scale))
    if t == 0x24:
        return str(uuid.UUID(bytes_le=bytes(raw))).upper()
    tl = 0 if t == 0x28 else 3 if scale <= 2 else 4 if scale <= 4 else 5   # date / time / datetime2 / datetimeoffset
    secs = datetime.timedelta(microseconds=int.from_bytes(raw[:tl], 'little') * 10 ** 6 // 10 ** scale)
    if t == 0x29:
        return (datetime.datetime.min + secs).time().isoformat()
    day = datetime.datetime(1, 1, 1) + datetime.timedelta(days=int.from_bytes(raw[tl:tl + 3], 'little'))
    if t == 0x28:
        return day.date().isoformat()
    if t == 0x2A:
        return (day + secs).isoformat(' ')
    off = struct.unpack('<h', raw[tl + 3:tl + 5])[0]
    return '%s %+03d:%02d' % ((day + secs + datetime.timedelta(minutes=off)).isoformat(' '), off // 60 if off >= 0 else -(-off // 60), abs(off) % 60)


# ---------------------------------------------------------------- TDS tokens
def bvar(s):
    b = s.encode('utf-16-le')
    return bytes([len(b) // 2]) + b


def usvar(s):
    b = s.encode('utf-16-le')
    return struct.pack('<H', len(b) // 2) + b


def envchange(kind, new, old):
    body = bytes([kind]) + new + old
    return b'\xE3' + struct.pack('<H', len(body)) + body


class Session(socketserver.BaseRequestHandler):
    """One TDS connection: its own SQLite connection, autocommit unless a transaction is open."""

    def setup(self):
        self.ver, self.psize, self.packet_id, self.txn, self.db = 0x74000004, 4096, 1, 0, None

    def done(self, status=0, count=0, tok=0xFD, cmd=0):
        return bytes([tok]) + struct.pack('<HH', status, cmd) + struct.pack('<Q', count)

    def error(self, msg, num=50000, cls=16, proc=''):
        body = struct.pack('<iBB', num, 1, cls) + usvar(msg) + bvar('STANDIN') + bvar(proc) + struct.pack('<i', 1)
        return b'\xAA' + struct.pack('<H', len(body)) + body

    # -------- packets
    def recv(self):
        data, first = b'', None
        while True:
            head = self.readn(8)
            if head is None:
                return None, 0, b''
            body = self.readn(struct.unpack('>H', head[2:4])[0] - 8)
            if body is None:
                return None, 0, b''
            data, first = data + body, head[1] if first is None else first
            if head[1] & 1:
                return head[0], first, data

    def readn(self, n):
        buf = b''
        while len(buf) < n:
            chunk = self.request.recv(n - len(buf))
            if not chunk:
                return None
            buf += chunk
        return buf

    def send(self, payload, typ=4):  # tabular result, cut into packets of the negotiated size
        step = self.psize - 8
        for i in range(0, max(len(payload), 1), step):
            chunk = payload[i:i + step]
            last = i + step >= len(payload)
            self.request.sendall(struct.pack('>BBHHBB', typ, 1 if last else 0, len(chunk) + 8, 0x33, self.packet_id, 0) + chunk)
            self.packet_id = (self.packet_id + 1) % 256

    def handle(self):
        try:
            while True:
                typ, status, data = self.recv()
                if typ is None:
                    return
                if status & 0x08 and self.db is not None and self.db.in_transaction:  # RESETCONNECTION from the pool
                    self.db.execute('ROLLBACK')
                if typ == 0x12:
                    self.send(self.prelogin())
                    continue
                if typ == 0x10:
                    out, ok = self.login(data)
                    self.send(b''.join(out))
                    if not ok:
                        return
                    continue
                if typ == 0x06:
                    self.send(self.done(0x20))
                    continue
                out = []
                try:
                    {0x01: self.batch, 0x03: self.rpc, 0x0E: self.tm}.get(typ, self.unknown)(data, out)
                except Exception as e:  # parse trouble: answer with an error, keep the session
                    out += [self.error('stand-in: %s: %s' % (type(e).__name__, e)), self.done(0x02)]
                last = bytearray(out[-1])
                last[1] &= 0xFE  # the final DONE carries no DONE_MORE
                self.send(b''.join(out[:-1]) + bytes(last))
        except (ConnectionError, OSError):
            pass
        finally:
            if self.db is not None:
                self.db.close()

    def unknown(self, data, out):
        raise ValueError('unsupported TDS packet type')

    def prelogin(self):
        opts = [(0, struct.pack('>BBHH', 11, 0, 2100, 0)), (1, b'\x02'), (2, b'\x00'), (3, b''), (4, b'\x00')]
        head, body, off = b'', b'', 5 * len(opts) + 1
        for tok, val in opts:
            head += struct.pack('>BHH', tok, off + len(body), len(val))
            body += val
        return head + b'\xFF' + body

    def login(self, d):
        ver, psize = struct.unpack_from('<II', d, 4)
        self.ver = ver

        def field(i):
            off, n = struct.unpack_from('<HH', d, 36 + 4 * i)
            return d[off:off + 2 * n]
        user = field(1).decode('utf-16-le')
        pw = bytes((((b ^ 0xA5) << 4) & 0xF0) | ((b ^ 0xA5) >> 4) for b in field(2)).decode('utf-16-le')
        dbname = field(8).decode('utf-16-le') or 'NEOE'
        if user.lower() != ARGS.user.lower() or pw != ARGS.password:
            log('LOGIN FAILED %s' % user)
            return [self.error("Login failed for user '%s'." % user, 18456, 14), self.done(0x02)], False
        log('LOGIN %s (TDS %08X)' % (user, ver))
        self.db = sqlite3.connect(ARGS.db, timeout=10, isolation_level=None, check_same_thread=False)
        self.psize = min(max(psize or 4096, 512), 32767)
        ack = b'\x01' + struct.pack('>I', ver) + bvar('Microsoft SQL Server') + bytes([11, 0, 0x08, 0x34])
        out = [envchange(1, bvar(dbname), bvar('master')), envchange(7, b'\x05' + COLL, b'\x00'),
               envchange(2, bvar('us_english'), b'\x00'), b'\xAD' + struct.pack('<H', len(ack)) + ack,
               envchange(4, bvar(str(self.psize)), bvar('4096'))]
        if d[27] & 0x10:  # fExtension: acknowledge no features
            out.append(b'\xAE\xFF')
        return out + [self.done()], True

    # -------- requests
    def skip_headers(self, d):
        return struct.unpack_from('<I', d, 0)[0]

    def batch(self, d, out):
        self.run(d[self.skip_headers(d):].decode('utf-16-le'), Params(), out, 0xFD)

    def tm(self, d, out):
        p = self.skip_headers(d)
        req = struct.unpack_from('<H', d, p)[0]
        old = self.txn
        if req in (7, 8):  # commit / rollback (optionally beginning a new one)
            log('TM ' + ('COMMIT' if req == 7 else 'ROLLBACK'))
            if self.db.in_transaction:
                self.db.execute('COMMIT' if req == 7 else 'ROLLBACK')
            self.txn = 0
            out.append(envchange(9 if req == 7 else 10, b'\x00', b'\x08' + struct.pack('<Q', old)))
            q = p + 3 + 2 * d[p + 2]
            req = 5 if q < len(d) and d[q] & 1 else None
        if req == 5:
            log('TM BEGIN')
            if not self.db.in_transaction:
                self.db.execute('BEGIN')
            self.txn = next(TXN_IDS)
            out.append(envchange(8, b'\x08' + struct.pack('<Q', self.txn), b'\x00'))
        elif req not in (None, 9):
            raise ValueError('transaction manager request %d is not supported' % req)
        out.append(self.done())

    def rpc(self, d, out):
        p = self.skip_headers(d)
        while p < len(d):
            n = struct.unpack_from('<H', d, p)[0]
            if n == 0xFFFF:
                name, p = {10: 'sp_executesql'}.get(struct.unpack_from('<H', d, p + 2)[0], 'proc#%d' % d[p + 2]), p + 4
            else:
                name, p = d[p + 2:p + 2 + 2 * n].decode('utf-16-le'), p + 2 + 2 * n
            params, p = [], p + 2  # skip option flags
            while p < len(d) and d[p] not in (0x80, 0xFE, 0xFF):
                pname, value, p = read_param(d, p)
                params.append((pname, value))
            p += 1
            self.call(name, params, out)

    def call(self, name, params, out):
        name, ok = re.sub(r'[\[\]]', '', name).split('.')[-1], True
        if name.lower() == 'sp_executesql':  # a parameterized statement, logged as "SQL: stmt -- @A=1 @B='x'"
            shown = ' '.join('%s=%s' % (k, show(v)) for k, v in params[2:])
            ok = self.run(params[0][1] or '', Params((k.lstrip('@').upper(), v) for k, v in params[2:]), out, 0xFF, shown=shown)
        else:
            log(('RPC %s %s' % (name, ' '.join('%s=%s' % (k, show(v)) for k, v in params))).rstrip())
            path = os.path.join(ARGS.data, 'procs', name + '.sql')
            if not os.path.exists(path):
                ok = False
                out.append(self.error("Could not find stored procedure '%s'." % name, 2812, proc=name))
            else:
                with open(path, encoding='utf-8') as f:
                    ok = self.run(f.read(), Params((k.lstrip('@').upper(), v) for k, v in params), out, 0xFF, name)
        out += [b'\x79' + struct.pack('<i', 0 if ok else -6), self.done(0x01 | (0 if ok else 0x02), tok=0xFE)]
        return ok

    def run(self, sql, params, out, tok, proc='', shown=''):
        """Run the statements of a batch in order; stop at the first error. True when all went well."""
        stmts = split_sql(sql)
        for stmt in stmts:
            if not proc and not re.match(r'(?i)EXEC', stmt):
                log('SQL: ' + stmt + (' -- ' + shown if shown else ''))
            try:
                if self.statement(stmt, params, out, tok) is False:
                    return False
            except (sqlite3.Error, ValueError, OverflowError) as e:
                log('ERROR: %s' % e)
                out += [self.error(str(e), proc=proc), self.done(0x03, tok=tok)]
                return False
        if not stmts:
            out.append(self.done(0x01, tok=tok))
        return True

    def statement(self, stmt, params, out, tok):
        word = re.match(r'\w*', stmt).group().upper()
        m = IF_EXISTS.match(stmt)
        if m:
            end = close_paren(stmt, m.end())
            found = self.db.execute(rewrite(stmt[m.end():end]), params).fetchone() is not None
            if found != bool(m.group(1)) and stmt[end + 1:].strip():
                return self.statement(stmt[end + 1:].strip(), params, out, tok)
            return out.append(self.done(0x01, tok=tok))
        if word in ('BEGIN', 'COMMIT', 'ROLLBACK') and re.fullmatch(r'(?i)\w+(\s+(TRAN|TRANSACTION|WORK)(\s+\w+)?)?', stmt):
            if (word == 'BEGIN') != self.db.in_transaction:
                self.db.execute('BEGIN' if word == 'BEGIN' else word)
            return out.append(self.done(0x01, tok=tok))
        if word in ('EXEC', 'EXECUTE'):  # EXEC name [@p =] value, ... (literal values) as sent by older clients
            m = re.match(r'\w+\s+(?:@\w+\s*=\s*)?([\w.\[\]#]+)', stmt)
            args, pos = [], m.end()
            while pos < len(stmt):
                a = EXEC_ARG.match(stmt, pos)
                if not a or a.end() == pos:
                    raise ValueError('cannot parse EXEC arguments: ' + stmt[pos:pos + 50])
                v, pos = a.group(2), a.end()
                v = None if v.upper() == 'NULL' or v.startswith('@') else bytes.fromhex(v[2:]) if v[:2].lower() == '0x' else \
                    v.lstrip('Nn')[1:-1].replace("''", "'") if v.endswith("'") else float(v) if '.' in v else int(v)
                args.append((a.group(1) or '', v))
            return self.call(m.group(1), args, out)
        if word in ('SET', 'USE', 'PRINT', 'DECLARE'):
            return out.append(self.done(0x01, tok=tok))
        cur = self.db.execute(rewrite(stmt), params)
        if cur.description is None:
            n = cur.rowcount
            cmd = {'INSERT': 0xC3, 'DELETE': 0xC4, 'UPDATE': 0xC5}.get(word, 0)  # CurCmd: SELECT (0xC1) counts are no 'records affected'
            return out.append(self.done(0x01 | (0x10 if n >= 0 else 0), max(n, 0), tok, cmd))
        rows = [[None if v is None else v.hex().upper() if isinstance(v, bytes) else str(v) for v in r] for r in cur.fetchall()]
        big = [any(v is not None and len(v) > 4000 for v in col) for col in zip(*rows)] or [False] * len(cur.description)
        meta = b'\x81' + struct.pack('<H', len(cur.description))
        for (name, *_), plp in zip(cur.description, big):
            meta += struct.pack('<I', 0) + b'\x01\x00\xE7'  # user type, flags (nullable), NVARCHAR
            meta += struct.pack('<H', 0xFFFF if plp else 8000) + COLL + bvar(name)
        out.append(meta)
        for r in rows:
            row = b'\xD1'
            for v, plp in zip(r, big):
                b = None if v is None else v.encode('utf-16-le')
                if b is None:
                    row += b'\xFF' * (8 if plp else 2)
                elif plp:  # NVARCHAR(MAX): total length, one chunk, terminator
                    row += struct.pack('<Q', len(b)) + (struct.pack('<I', len(b)) + b if b else b'') + b'\0\0\0\0'
                else:  # NVARCHAR(4000)
                    row += struct.pack('<H', min(len(b), 8000)) + b[:8000]
            out.append(row)
        out.append(self.done(0x11, len(rows), tok, 0xC1))


class Server(socketserver.ThreadingTCPServer):
    daemon_threads = allow_reuse_address = True
    request_queue_size = 64


def main():
    global ARGS
    ap = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    for opt in ('--user', '--password', '--db', '--log'):
        ap.add_argument(opt, required=True)
    ap.add_argument('--port', type=int, required=True)
    ap.add_argument('--data', default=os.path.join(os.path.dirname(os.path.abspath(__file__)), 'data'))
    ARGS = ap.parse_args()
    db = sqlite3.connect(ARGS.db, isolation_level=None)
    if not db.execute("SELECT 1 FROM sqlite_master WHERE type = 'table'").fetchone():
        for script in ('schema.sql', 'seed.sql'):
            with open(os.path.join(ARGS.data, script), encoding='utf-8') as f:
                db.executescript(f.read())
    db.execute('PRAGMA journal_mode=WAL')
    db.close()
    server = Server(('127.0.0.1', ARGS.port), Session)
    print('listening on 127.0.0.1:%d' % server.server_address[1], flush=True)
    server.serve_forever()


if __name__ == '__main__':
    main()
