"""Mail stand-in: a small SMTP server in place of the real mail server that EmailDA sends to.

It listens on port 587 of MailSettings:Server from src/appsettings.json, offers STARTTLS with the
certificate that mailserver.sh makes, accepts AUTH only with MailSettings:UserName and Password,
and writes each message it receives, whole, as one file into stubs/mail/mailbox/.
Run it with Debian's /usr/bin/python3 and python3-aiosmtpd, through mailserver.sh.
"""
import json, os, signal, ssl, time
from aiosmtpd.controller import Controller
from aiosmtpd.smtp import SMTP, AuthResult, LoginPassword

here = os.path.dirname(os.path.abspath(__file__))
with open(os.path.join(here, "..", "src", "appsettings.json")) as f:
    settings = json.load(f)["MailSettings"]
mailbox = os.path.join(here, "mail", "mailbox")


class Mailbox:
    async def handle_DATA(self, server, session, envelope):
        with open(os.path.join(mailbox, "%d.eml" % time.time_ns()), "wb") as f:
            f.write(envelope.original_content)
        return "250 Message accepted"


class CaseInsensitiveAuthSMTP(SMTP):
    async def smtp_AUTH(self, arg):
        # Mechanism names are case-insensitive (RFC 4954): .NET's SmtpClient sends "AUTH login".
        if arg:
            mechanism, _, rest = arg.partition(" ")
            arg = (mechanism.upper() + " " + rest).rstrip()
        return await super().smtp_AUTH(arg)


class MailController(Controller):
    def factory(self):
        return CaseInsensitiveAuthSMTP(self.handler, **self.SMTP_kwargs)


def authenticate(server, session, envelope, mechanism, auth_data):
    return AuthResult(handled=False, success=isinstance(auth_data, LoginPassword)
                      and auth_data.login == settings["UserName"].encode()
                      and auth_data.password == settings["Password"].encode())


os.makedirs(mailbox, exist_ok=True)
tls = ssl.create_default_context(ssl.Purpose.CLIENT_AUTH)
tls.load_cert_chain(os.path.join(here, "mail", "localhost.crt"), os.path.join(here, "mail", "localhost.key"))
MailController(Mailbox(), hostname=settings["Server"], port=587, tls_context=tls, require_starttls=True,
           authenticator=authenticate, auth_required=True).start()
signal.pause()
