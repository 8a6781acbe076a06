#!/usr/bin/env python3
"""Stand-in for the mail server the suite sends support and error-report e-mail through: an SMTP receiver
on 127.0.0.1 (the CONFIG e-mail settings point here) that stores each message it receives as a .eml file.
usage: smtpserver.py [--port 8725] [--folder DIR]"""
import argparse, os, socketserver, time

ARGS = None


class Handler(socketserver.StreamRequestHandler):
    def send(self, line):
        self.wfile.write((line + '\r\n').encode('ascii'))

    def handle(self):
        self.send('220 127.0.0.1 SMTP stand-in ready')
        sender, recipients = '', []
        while True:
            line = self.rfile.readline()
            if not line:
                return
            command = line.decode('utf-8', 'replace').strip()
            verb = command[:4].upper()
            if verb in ('HELO', 'EHLO'):
                self.send('250 127.0.0.1')
            elif verb == 'MAIL':
                sender, recipients = command[10:].strip(), []
                self.send('250 OK')
            elif verb == 'RCPT':
                recipients.append(command[8:].strip())
                self.send('250 OK')
            elif verb == 'DATA':
                self.send('354 End data with <CR><LF>.<CR><LF>')
                lines = []
                while True:
                    data = self.rfile.readline()
                    if not data or data.rstrip(b'\r\n') == b'.':
                        break
                    lines.append(data[1:] if data.startswith(b'..') else data)
                os.makedirs(ARGS.folder, exist_ok=True)
                name = os.path.join(ARGS.folder, '%d-%d.eml' % (time.time() * 1000, os.getpid()))
                with open(name, 'wb') as f:
                    f.write(('X-Sender: %s\r\nX-Recipients: %s\r\n' % (sender, ', '.join(recipients))).encode('utf-8'))
                    f.write(b''.join(lines))
                self.send('250 OK stored')
            elif verb == 'QUIT':
                self.send('221 Bye')
                return
            elif verb in ('RSET', 'NOOP'):
                self.send('250 OK')
            else:
                self.send('502 Command not implemented')


def main():
    global ARGS
    parser = argparse.ArgumentParser()
    parser.add_argument('--port', type=int, default=8725)
    parser.add_argument('--folder', default=os.path.join(os.path.expanduser('~'), 'Easy Organizer Suite', 'Mail'))
    ARGS = parser.parse_args()
    socketserver.ThreadingTCPServer.allow_reuse_address = True
    socketserver.ThreadingTCPServer(('127.0.0.1', ARGS.port), Handler).serve_forever()


if __name__ == '__main__':
    main()
