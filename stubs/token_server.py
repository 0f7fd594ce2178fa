# Stand-in for the token service, a sign-in service that is not here: a POST whose JSON body
# has a non-empty username and password gets a new bearer token, any other POST a 401.
import json, secrets, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def do_POST(self):
        try:
            body = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))))
        except ValueError:
            body = None
        ok = isinstance(body, dict) and body.get("username") and body.get("password")
        answer = {"access_token": secrets.token_hex(16), "token_type": "bearer"} if ok else {"error": "invalid_client"}
        data = json.dumps(answer).encode()
        self.send_response(200 if ok else 401)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8081), Handler).serve_forever()
